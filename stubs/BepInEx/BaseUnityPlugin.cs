// Stand-in for the BepInEx mod loader's plugin base class and attributes.
namespace BepInEx
{
    using System;
    using System.IO;
    using BepInEx.Configuration;
    using BepInEx.Logging;
    using UnityEngine;

    /// <summary>Names a plugin for the loader.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string guid, string name, string version)
        {
            GUID = guid;
            Name = name;
        }

        public string GUID { get; }

        public string Name { get; }
    }

    /// <summary>Another plugin that must load first.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class BepInDependency : Attribute
    {
        public BepInDependency(string guid)
        {
        }
    }

    /// <summary>
    ///     A loaded plugin: a log named after it and its settings file at BepInEx/config/&lt;guid&gt;.cfg
    ///     under the working directory, as the loader keeps it under the game's folder.
    /// </summary>
    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        protected BaseUnityPlugin()
        {
            BepInPlugin info = (BepInPlugin)Attribute.GetCustomAttribute(GetType(), typeof(BepInPlugin));
            Logger = new ManualLogSource(info.Name);
            Config = new ConfigFile(Path.Combine("BepInEx", "config", info.GUID + ".cfg"));
        }

        protected ManualLogSource Logger { get; }

        public ConfigFile Config { get; }
    }
}
