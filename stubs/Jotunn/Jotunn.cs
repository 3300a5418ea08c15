// Stand-in for the Jotunn library. Its server-to-client settings sync is Jotunn's and the game
// server's work and is not rebuilt: the attributes that ask for it only need to exist.
namespace Jotunn
{
    public static class Main
    {
        public const string ModGuid = "com.jotunn.jotunn";
    }
}

namespace Jotunn.Utils
{
    using System;

    public enum AdminOnlyStrictness
    {
        Always
    }

    /// <summary>How strictly the server's admin-only settings are pushed to clients.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SynchronizationModeAttribute : Attribute
    {
        public SynchronizationModeAttribute(AdminOnlyStrictness strictness)
        {
        }
    }
}

namespace Jotunn.Managers
{
    using System.Collections.Generic;

    public class LocalizationManager
    {
        public static LocalizationManager Instance { get; } = new LocalizationManager();

        public CustomLocalization GetLocalization()
        {
            return new CustomLocalization();
        }
    }

    public class CustomLocalization
    {
        /// <summary>Hands the words to the game's localization when the language is the game's.</summary>
        public void AddTranslation(ref string language, Dictionary<string, string> words)
        {
            if (language != Localization.instance.GetSelectedLanguage())
            {
                return;
            }

            foreach (KeyValuePair<string, string> word in words)
            {
                Localization.instance.AddWord(word.Key, word.Value);
            }
        }
    }
}

/// <summary>Tags a setting for the settings manager; admin-only settings are synced from the server.</summary>
public class ConfigurationManagerAttributes
{
    public bool IsAdminOnly;
}
