using System.Linq;
using BepInEx;
using GrizzlyBulwark.Configuration;
using GrizzlyBulwark.Core;
using GrizzlyBulwark.Interface;
using HarmonyLib;
using Jotunn.Utils;

namespace GrizzlyBulwark
{
    /// <summary>
    ///     Entry point. BepInEx discovers the plugin through the attribute below and hands it an active
    ///     <see cref="BaseUnityPlugin" />; everything else is static and reached from there.
    /// </summary>
    [BepInPlugin(Guid, Name, Version)]
    [BepInDependency(Jotunn.Main.ModGuid)]
    [SynchronizationMode(AdminOnlyStrictness.Always)]
    public class BulwarkPlugin : BaseUnityPlugin
    {
        public const string Guid = "com.norlalia.bulwark";
        public const string Name = "GrizzlyBulwark";
        public const string Version = "0.1.0";

        private Harmony harmony;

        private void Awake()
        {
            // Log is bound first so the later steps have somewhere to report. Until Bind runs,
            // every Log call is silently dropped.
            Log.Bind(Logger);
            // Settings must be bound before PatchAll. The patches read these entries, and
            // StaggerResistance, AggroPull and AggroRadius stay null until Bind has run.
            ModSettings.Bind(Config);
            Strings.Register();

            harmony = new Harmony(Guid);
            harmony.PatchAll();

            int patched = harmony.GetPatchedMethods().Count();
            Log.Info($"{Name} {Version} ready, {patched} game methods patched.");
        }

        private void OnDestroy()
        {
            // Null-conditional because Awake may have thrown before the Harmony instance was
            // created.
            harmony?.UnpatchAll(Guid);
        }
    }
}
