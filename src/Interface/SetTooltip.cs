/*
 * Appends the set bonus to the text the game builds for an item tooltip, reading the same
 * ModSettings values the damage, stagger and aggro patches use, so the figures shown follow the
 * synced settings.
 */
namespace GrizzlyBulwark.Interface
{
    using System;
    using System.Text;
    using Configuration;
    using Core;
    using HarmonyLib;

    /// <summary>
    ///     Adds the bonus to the description when the game builds an item's tooltip.
    /// </summary>
    [HarmonyPatch(typeof(ItemDrop.ItemData), nameof(ItemDrop.ItemData.GetTooltip), typeof(ItemDrop.ItemData), typeof(int), typeof(bool), typeof(float),
        typeof(int), typeof(bool))]
    internal static class SetTooltip
    {
        [HarmonyPostfix]
        private static void Postfix(ItemDrop.ItemData item, ref string __result)
        {
            try
            {
                TankSet set = TankSets.Of(item);
                // Items outside every heavy set, and sets whose resistance is set to 0, keep the
                // game's tooltip unchanged.
                if (!ModSettings.IsActive(set))
                {
                    return;
                }

                StringBuilder text = new StringBuilder(__result);
                text.AppendFormat("\n\n{0} (<color=orange>3</color> {1}): <color=orange>{2}</color>",
                    Strings.SetEffect, Strings.Parts, set.DisplayName);
                // A resistance setting of 20 gives a fraction of 0.2, shown as -20%; the format
                // rounds to a whole percent.
                text.AppendFormat("\n{0}: <color=orange>-{1:0}%</color>",
                    Strings.Resist, ModSettings.ResistanceOf(set) * 100f);

                float staggerGuard = ModSettings.StaggerResistanceOf(set);
                if (staggerGuard > 0f)
                {
                    text.AppendFormat("\n{0}: <color=orange>-{1:0}%</color>",
                        Strings.Stagger, staggerGuard * 100f);
                }

                if (ModSettings.AggroPull.Value)
                {
                    text.AppendFormat("\n{0}", Strings.Aggro);
                }

                // Assigned only after the whole text is built, so an exception above leaves the
                // original tooltip in place.
                __result = text.ToString();
            }
            catch (Exception error)
            {
                Log.Failure("describing the heavy armour set bonus", error);
            }
        }
    }
}
