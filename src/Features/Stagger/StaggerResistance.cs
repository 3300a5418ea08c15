/*
 * Scales down the stagger buildup a hit adds to a player in a full heavy set before
 * Character.AddStaggerDamage takes it in, by changing its damage argument.
 */
namespace GrizzlyBulwark.Features.Stagger
{
    using System;
    using Configuration;
    using Core;
    using HarmonyLib;

    /// <summary>
    ///     Shrugs off part of the stagger buildup a hit adds while a full heavy set is worn.
    /// </summary>
    [HarmonyPatch(typeof(Character), nameof(Character.AddStaggerDamage))]
    internal static class StaggerResistance
    {
        [HarmonyPrefix]
        private static void Prefix(Character __instance, ref float damage)
        {
            try
            {
                if (damage <= 0f || !(__instance is Player local))
                {
                    return;
                }

                if (local.m_nview == null || !local.m_nview.IsOwner())
                {
                    return;
                }

                // Heavier sets get a larger share: with StaggerResistance at 50, Bronze (tier 0 of
                // 7) guards 0.5 × 1/7 ≈ 7%, and Deep North heavy (top tier) the full 50%.
                float guard = ModSettings.StaggerResistanceOf(TankSets.Worn(local));
                if (guard <= 0f)
                {
                    return;
                }

                damage *= 1f - guard;
            }
            catch (Exception error)
            {
                Log.Failure("applying heavy armour stagger resistance", error);
            }
        }
    }
}
