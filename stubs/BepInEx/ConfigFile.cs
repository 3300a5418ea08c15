// Stand-in for the BepInEx mod loader's settings file: "[Section]" headers, "## description" and
// "# ..." comments, and "Key = Value" lines that an admin can edit between loads.
namespace BepInEx.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;

    public class ConfigFile
    {
        private readonly string m_path;
        private readonly Dictionary<string, string> m_values = new Dictionary<string, string>();
        private readonly List<ConfigEntryBase> m_entries = new List<ConfigEntryBase>();

        /// <summary>Reads the values that the file already holds, if it exists.</summary>
        public ConfigFile(string path)
        {
            m_path = path;
            string section = string.Empty;
            foreach (string raw in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
            {
                string line = raw.Trim();
                int split = line.IndexOf('=');
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = line.Substring(1, line.Length - 2);
                }
                else if (!line.StartsWith("#") && split > 0)
                {
                    m_values[section + "." + line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
                }
            }
        }

        /// <summary>
        ///     The entry for a section and key: the file's value where it holds one, else the default,
        ///     kept within its acceptable values. The file is then written back with every bound entry.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription configDescription)
        {
            ConfigEntry<T> entry = new ConfigEntry<T>(section, key, defaultValue, configDescription);
            if (m_values.TryGetValue(section + "." + key, out string text))
            {
                entry.Value = (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
            }

            m_entries.Add(entry);
            Save();
            return entry;
        }

        private void Save()
        {
            StringBuilder text = new StringBuilder();
            foreach (IGrouping<string, ConfigEntryBase> section in m_entries.GroupBy(entry => entry.Section))
            {
                text.AppendLine($"[{section.Key}]");
                foreach (ConfigEntryBase entry in section)
                {
                    text.AppendLine().AppendLine("## " + entry.Description.Description);
                    text.AppendLine("# Default value: " + Format(entry.DefaultValue));
                    if (entry.Description.AcceptableValues != null)
                    {
                        text.AppendLine("# Acceptable value range: " + entry.Description.AcceptableValues.ToDescriptionString());
                    }

                    text.AppendLine($"{entry.Key} = {Format(entry.BoxedValue)}");
                }

                text.AppendLine();
            }

            Directory.CreateDirectory(Path.GetDirectoryName(m_path));
            File.WriteAllText(m_path, text.ToString());
        }

        private static string Format(object value)
        {
            string text = Convert.ToString(value, CultureInfo.InvariantCulture);
            return value is bool ? text.ToLowerInvariant() : text;
        }
    }
}
