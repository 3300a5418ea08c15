namespace GrizzlyBulwark.Configuration
{
    using System.Collections.Generic;
    using BepInEx.Configuration;
    using Core;

    /// <summary>
    ///     Server-side settings for wearing a whole heavy set.
    ///     <para>
    ///         Changing anything here for a client is silently undone by config sync, which is the point:
    ///         the server's file is the only place the balance numbers live.
    ///     </para>
    /// </summary>
    internal static class ModSettings
    {
        /// <summary>
        /// These section names, together with each key, tie values in the settings file to entries.
        /// Renaming one orphans existing values.
        /// </summary>
        private const string Resistance = "Physical Resistance";
        private const string Stagger = "Stagger";
        private const string Aggro = "Aggro";

        /// <summary>
        ///     Suggested reduction, in percent, for the lightest set.
        /// </summary>
        private const float BaseResistance = 8f;

        /// <summary>
        ///     Added to the suggested reduction for each step up the heaviness order.
        /// </summary>
        private const float ResistancePerTier = 2f;

        /// <summary>
        ///     Stagger the heaviest set shrugs off, in percent; earlier sets get a proportional share.
        /// </summary>
        public static ConfigEntry<float> StaggerResistance;

        public static ConfigEntry<bool> AggroPull;
        public static ConfigEntry<float> AggroRadius;

        public static void Bind(ConfigFile config)
        {
            foreach (TankSet set in TankSets.All)
            {
                // Bronze at tier 0 suggests 8. Iron at tier 1 suggests 10. Deep North heavy at
                // tier 6 suggests 8 + 2 × 6 = 20.
                float suggested = BaseResistance + (ResistancePerTier * set.Tier);
                // One entry per set, keyed by Id and limited to 0–50. This is only the default;
                // the file's value wins once written.
                PhysicalResistance[set.Id] = Synced(config, Resistance, set.Id, suggested,
                    $"Blunt, slash and pierce damage the {set.DisplayName} set turns away, as a percentage, when its helmet, chest and legs are all worn. Elemental damage is deliberately untouched. Note that the game applies resistance before armour and armour is quadratic in damage, so the reduction you actually feel is larger than the number here: 20 here lands around 36% against a hit big enough to matter. Set to 0 to drop this set from the mod entirely, stagger guard and aggro pull included.",
                    new AcceptableValueRange<float>(0f, 50f));
            }

            // A single entry shared by all sets. StaggerResistanceOf scales it per tier.
            StaggerResistance = Synced(config, Stagger, "StaggerResistance", 50f,
                "Stagger buildup the heaviest set shrugs off, as a percentage, scaled down for earlier sets in the same progression order as resistance. This is what lets a heavy set hold its ground and keep swinging instead of being knocked out of every animation. It changes nothing about damage taken.",
                new AcceptableValueRange<float>(0f, 90f));

            AggroPull = Synced(config, Aggro, "AggroPull", true,
                "Creatures picking a target prefer a player in a heavy set over the friend they would otherwise have gone for. It only redirects a target the creature had already settled on, so it never picks a fight that was not already happening.");

            AggroRadius = Synced(config, Aggro, "AggroRadius", 15f,
                "How far in meters a heavy-set player can be from the creature's intended target and still pull it onto themselves. Keeps the pull to fights you are actually standing in.",
                new AcceptableValueRange<float>(0f, 60f));
        }

        /// <summary>
        ///     Fraction turned away for a set, or zero when it is not one the mod treats as heavy at all.
        /// </summary>
        public static float ResistanceOf(TankSet set)
        {
            // A set not in the dictionary, including every set before Bind runs, gets 0. Percent
            // becomes a fraction: 20 gives 0.2.
            return set is null || !PhysicalResistance.TryGetValue(set.Id, out ConfigEntry<float> entry)
                ? 0f
                : Clamp01(entry.Value / 100f);
        }

        /// <summary>
        /// Resistance above zero is the single switch. At 0 a set loses its tooltip, stagger guard
        /// and aggro pull as well.
        /// </summary>
        public static bool IsActive(TankSet set)
        {
            return ResistanceOf(set) > 0f;
        }

        /// <summary>
        ///     Fraction of stagger shrugged off for a set, scaled by how far down the progression it sits.
        /// </summary>
        public static float StaggerResistanceOf(TankSet set)
        {
            // The float factor is applied first, so there is no integer division. With 50% and
            // seven sets, Bronze gets 0.5 × 1/7 ≈ 0.071, Iron ≈ 0.143 and the top tier the full
            // 0.5.
            return !IsActive(set)
                ? 0f
                : Clamp01(StaggerResistance.Value / 100f) * (set.Tier + 1) / (TankSets.TopTier + 1);
        }

        private static float Clamp01(float value)
        {
            // Keeps the fraction within 0–1 whatever the entry holds.
            return value < 0f ? 0f : value > 1f ? 1f : value;
        }

        /// <summary>
        ///     Settings that have to agree between client and server, so they are bound as admin only and
        ///     let Jotunn carry the server's value across at login.
        /// </summary>
        private static ConfigEntry<T> Synced<T>(ConfigFile config, string section, string key, T value, string help,
            AcceptableValueBase range = null)
        {
            return config.Bind(section, key, value,
                new ConfigDescription(help, range, new ConfigurationManagerAttributes { IsAdminOnly = true }));
        }

        /// <summary>
        /// Filled only by Bind, one entry per set Id.
        /// </summary>
        private static readonly Dictionary<string, ConfigEntry<float>> PhysicalResistance =
            new Dictionary<string, ConfigEntry<float>>();
    }
}
