namespace GrizzlyBulwark.Features.Resistance
{
    using System;
    using Configuration;
    using Core;
    using HarmonyLib;

    /// <summary>
    ///     Shrugs off a fraction of the physical part of whatever lands while a full heavy set is worn.
    /// </summary>
    [HarmonyPatch(typeof(Character), nameof(Character.RPC_Damage))]
    internal static class PhysicalResistance
    {
        /// <summary>
        /// Priority.First makes this prefix run ahead of default-priority prefixes, so they see the
        /// reduced damage.
        /// </summary>
        [HarmonyPrefix]
        [HarmonyPriority(Priority.First)]
        private static void Prefix(Character __instance, HitData hit)
        {
            try
            {
                if (hit == null || !(__instance is Player local))
                {
                    return;
                }

                // Only the owner of the player's network view scales the hit.
                if (local.m_nview == null || !local.m_nview.IsOwner())
                {
                    return;
                }

                float reduction = ModSettings.ResistanceOf(TankSets.Worn(local));
                if (reduction <= 0f)
                {
                    return;
                }

                // With a reduction of 0.12, keep is 0.88 and 50 slash becomes 44. Elemental and
                // other damage types are never touched.
                float keep = 1f - reduction;
                hit.m_damage.m_blunt *= keep;
                hit.m_damage.m_slash *= keep;
                hit.m_damage.m_pierce *= keep;
            }
            catch (Exception error)
            {
                Log.Failure("applying heavy armour resistance", error);
            }
        }
    }
}
