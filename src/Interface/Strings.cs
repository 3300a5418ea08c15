namespace GrizzlyBulwark.Interface
{
    using System.Collections.Generic;
    using Jotunn.Managers;

    /// <summary>
    ///     Translation keys, registered once the plugin wakes. Names carry the usual <c>$</c> marker so
    ///     the game resolves them as localization and falls back to the raw key if one is missing.
    /// </summary>
    internal static class Strings
    {
        public const string SetEffect = "$grizzlybulwark_seteffect";
        public const string Parts = "$grizzlybulwark_parts";
        public const string Resist = "$grizzlybulwark_resist";
        public const string Stagger = "$grizzlybulwark_stagger";
        public const string Aggro = "$grizzlybulwark_aggro";

        public static void Register()
        {
            // AddTranslation takes the language by ref, so it needs a variable rather than a
            // literal.
            string english = "English";
            // Keys are registered without the $ marker. The constants keep it so the tooltip text
            // goes through the game's localization lookup.
            Dictionary<string, string> words = new Dictionary<string, string>
            {
                { SetEffect.TrimStart('$'), "Bulwark" },
                { Parts.TrimStart('$'), "parts" },
                { Resist.TrimStart('$'), "Blunt, slash and pierce taken" },
                { Stagger.TrimStart('$'), "Stagger buildup" },
                { Aggro.TrimStart('$'), "Draws enemies off nearby allies" }
            };
            // Only English text is registered here.
            LocalizationManager.Instance.GetLocalization().AddTranslation(ref english, words);
        }
    }
}
