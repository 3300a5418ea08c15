namespace GrizzlyBulwark.Features.Aggro
{
    using System;
    using Configuration;
    using Core;
    using HarmonyLib;
    using UnityEngine;

    /// <summary>
    ///     Redirects a creature onto the heavy-armoured player nearest to it.
    ///     <para>
    ///         Two rules keep this a redirection rather than a way to start fights. It only races the
    ///         creature's settled target, so a creature that was about to ignore you still does, and
    ///         it only lets non-heavy players run for cover.
    ///     </para>
    /// </summary>
    [HarmonyPatch(typeof(BaseAI), nameof(BaseAI.FindEnemy))]
    internal static class AggroPull
    {
        /// <summary>
        /// Only replaces a target the game already chose. A null or non-player result is left as
        /// found.
        /// </summary>
        [HarmonyPostfix]
        private static void Postfix(BaseAI __instance, ref Character __result)
        {
            try
            {
                if (!ModSettings.AggroPull.Value || !(__result is Player player))
                {
                    return;
                }

                Character enemy = __instance.m_character;
                // Tamed creatures keep the target they picked.
                if (enemy == null || enemy.IsTamed())
                {
                    return;
                }

                // The wearer keeps being who the creature wants; the pull only redirects from everyone else.
                if (TankSets.Worn(player) != null)
                {
                    return;
                }

                // A radius of 0 turns the pull off.
                float radius = ModSettings.AggroRadius.Value;
                if (radius <= 0f)
                {
                    return;
                }

                // Range is measured from the intended target, so only heavy players standing near
                // that player qualify. Distance to the creature decides among them.
                Vector3 anchor = player.transform.position;
                Vector3 origin = __instance.transform.position;

                Player closest = null;
                float closestDistance = float.MaxValue;
                foreach (Player candidate in Player.GetAllPlayers())
                {
                    // The original target, dead players and players flagged to be skipped by AI
                    // are never chosen.
                    if (candidate == null || candidate == player || candidate.IsDead() || candidate.m_aiSkipTarget)
                    {
                        continue;
                    }

                    // A set configured to 0 resistance does not pull.
                    if (!ModSettings.IsActive(TankSets.Worn(candidate)))
                    {
                        continue;
                    }

                    if (Vector3.Distance(candidate.transform.position, anchor) > radius)
                    {
                        continue;
                    }

                    // The candidate must be someone the creature would treat as an enemy and can
                    // sense, so the pull never hands it a target it could not otherwise have.
                    if (!BaseAI.IsEnemy(enemy, candidate) || !__instance.CanSenseTarget(candidate))
                    {
                        continue;
                    }

                    float distance = Vector3.Distance(candidate.transform.position, origin);
                    if (distance < closestDistance)
                    {
                        closestDistance = distance;
                        closest = candidate;
                    }
                }

                // If no candidate qualifies, the game's choice stands.
                if (closest != null)
                {
                    __result = closest;
                }
            }
            catch (Exception error)
            {
                Log.Failure("pulling aggro onto heavy armour", error);
            }
        }
    }
}
