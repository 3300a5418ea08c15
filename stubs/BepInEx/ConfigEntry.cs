// Stand-in for the BepInEx mod loader's settings entries and their descriptions.
namespace BepInEx.Configuration
{
    using System;

    public abstract class ConfigEntryBase
    {
        protected ConfigEntryBase(string section, string key, object defaultValue, ConfigDescription description)
        {
            Section = section;
            Key = key;
            DefaultValue = defaultValue;
            Description = description;
        }

        public string Section { get; }

        public string Key { get; }

        public object DefaultValue { get; }

        public ConfigDescription Description { get; }

        public abstract object BoxedValue { get; }
    }

    /// <summary>One setting; its value stays within the description's acceptable values.</summary>
    public sealed class ConfigEntry<T> : ConfigEntryBase
    {
        private T m_value;

        public ConfigEntry(string section, string key, T defaultValue, ConfigDescription description)
            : base(section, key, defaultValue, description)
        {
            Value = defaultValue;
        }

        public T Value
        {
            get => m_value;
            // No SettingChanged event is raised here, unlike BepInEx.
            set => m_value = Description.AcceptableValues == null ? value : (T)Description.AcceptableValues.Clamp(value);
        }

        public override object BoxedValue => Value;
    }

    public class ConfigDescription
    {
        /// <summary>
        /// The tags are dropped here; BepInEx keeps them in the description's Tags.
        /// </summary>
        public ConfigDescription(string description, AcceptableValueBase acceptableValues = null, params object[] tags)
        {
            Description = description;
            AcceptableValues = acceptableValues;
        }

        public string Description { get; }

        public AcceptableValueBase AcceptableValues { get; }
    }

    public abstract class AcceptableValueBase
    {
        public abstract object Clamp(object value);

        public abstract string ToDescriptionString();
    }

    /// <summary>Values from MinValue to MaxValue, both included.</summary>
    public class AcceptableValueRange<T> : AcceptableValueBase where T : IComparable
    {
        public AcceptableValueRange(T minValue, T maxValue)
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }

        public T MinValue { get; }

        public T MaxValue { get; }

        public override object Clamp(object value)
        {
            return MinValue.CompareTo(value) > 0 ? MinValue : MaxValue.CompareTo(value) < 0 ? MaxValue : value;
        }

        public override string ToDescriptionString()
        {
            return $"From {MinValue} to {MaxValue}";
        }
    }
}
