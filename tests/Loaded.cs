namespace GrizzlyBulwark.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using UnityEngine;

    /// <summary>
    ///     The plug-in loaded as the loader does it, from a settings file that the test writes or
    ///     removes, with the console captured. Disposing destroys what was spawned and unloads it.
    /// </summary>
    internal sealed class Loaded : IDisposable
    {
        public static readonly string[] Iron = { "HelmetIron", "ArmorIronChest", "ArmorIronLegs" };
        public static readonly string[] Padded = { "HelmetPadded", "ArmorPaddedCuirass", "ArmorPaddedGreaves" };

        /// <summary>
        /// The same path BaseUnityPlugin builds under the working directory.
        /// </summary>
        private static readonly string SettingsPath = Path.Combine("BepInEx", "config", BulwarkPlugin.Guid + ".cfg");

        private readonly TextWriter m_console = Console.Out;
        private readonly List<Component> m_spawned = new List<Component>();

        public Loaded(string settings = null)
        {
            // File.Delete throws for a missing folder, though not for a missing file, so the
            // folder comes first.
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsPath));
            File.Delete(SettingsPath);
            if (settings != null)
            {
                // Written before loading, as ConfigFile reads the file only when it is
                // constructed.
                File.WriteAllText(SettingsPath, settings);
            }

            // Redirected before loading so the ready line and the plug-in's log are captured.
            Console.SetOut(Output);
            // Kept with the spawned objects so Dispose unloads it.
            m_spawned.Add(new GameObject("BepInEx_Manager").AddComponent<BulwarkPlugin>());
        }

        public StringWriter Output { get; } = new StringWriter();

        public static string Settings => File.ReadAllText(SettingsPath);

        /// <summary>A player at x; an owned one holds its pieces as items, a remote one in its ZDO.</summary>
        public Player Spawn(float x, bool owned, params string[] pieces)
        {
            Player player = Place<Player>(x);
            player.m_nview = new ZNetView { m_zdo = new ZDO { m_owned = owned } };
            // An owned player needs two or three pieces; a remote one needs all three.
            if (owned && pieces.Length > 0)
            {
                player.m_helmetItem = Item(pieces[0]);
                player.m_chestItem = Item(pieces[1]);
                player.m_legItem = pieces.Length > 2 ? Item(pieces[2]) : null;
            }
            else if (pieces.Length > 0)
            {
                player.m_nview.m_zdo.Set(ZDOVars.s_helmetItem, pieces[0].GetStableHashCode());
                player.m_nview.m_zdo.Set(ZDOVars.s_chestItem, pieces[1].GetStableHashCode());
                player.m_nview.m_zdo.Set(ZDOVars.s_legItem, pieces[2].GetStableHashCode());
            }

            return player;
        }

        public BaseAI Creature(float x)
        {
            BaseAI creature = Place<BaseAI>(x);
            creature.m_character = creature.gameObject.AddComponent<Character>();
            return creature;
        }

        public static ItemDrop.ItemData Item(string prefab)
        {
            // The description is the bare name, so a tooltip starts with it.
            return new ItemDrop.ItemData { m_dropPrefab = new GameObject(prefab), m_description = prefab };
        }

        /// <summary>50 each of blunt, slash, pierce and fire.</summary>
        public static HitData Hit()
        {
            HitData hit = new HitData();
            hit.m_damage.m_blunt = hit.m_damage.m_slash = hit.m_damage.m_pierce = hit.m_damage.m_fire = 50f;
            return hit;
        }

        public static string Tooltip(string prefab)
        {
            return Localization.instance.Localize(ItemDrop.ItemData.GetTooltip(Item(prefab), 1, false, 0f));
        }

        public void Dispose()
        {
            // Each OnDestroy runs here, before the console is restored: players leave the list and
            // the plug-in unloads.
            m_spawned.ForEach(UnityEngine.Object.Destroy);
            Console.SetOut(m_console);
        }

        private T Place<T>(float x) where T : Component, new()
        {
            GameObject gameObject = new GameObject(typeof(T).Name);
            gameObject.transform.position = new Vector3(x, 0f, 0f);
            T component = gameObject.AddComponent<T>();
            m_spawned.Add(component);
            return component;
        }
    }
}
