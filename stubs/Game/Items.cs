// Stand-in for the game's items, their tooltips and its localization of UI text.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class ItemDrop : MonoBehaviour
{
    public class ItemData
    {
        public GameObject m_dropPrefab;
        public string m_description;

        /// <summary>The item's own text, before any mod adds to it.</summary>
        public static string GetTooltip(ItemData item, int qualityLevel, bool crafting, float worldLevel,
            int stackOverride = -1, bool extended = false)
        {
            return item.m_description;
        }
    }
}

public class Localization
{
    private readonly Dictionary<string, string> m_words = new Dictionary<string, string>();

    public static Localization instance { get; } = new Localization();

    public string GetSelectedLanguage()
    {
        return "English";
    }

    public void AddWord(string key, string text)
    {
        m_words[key] = text;
    }

    /// <summary>Replaces each $key with its word, leaving a key with no word as it is.</summary>
    public string Localize(string text)
    {
        return Regex.Replace(text, @"\$(\w+)",
            match => m_words.TryGetValue(match.Groups[1].Value, out string word) ? word : match.Value);
    }
}
