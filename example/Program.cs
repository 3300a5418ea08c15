namespace GrizzlyBulwark.Example
{
    using System;
    using System.Linq;
    using HarmonyLib;
    using UnityEngine;

    /// <summary>
    ///     The start: plays the mod loader's and the game's part around the plug-in, runs each of its
    ///     jobs once through the patched game methods and prints what came back.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            // The loader adds the plug-in to a game object; the engine then calls its Awake.
            BulwarkPlugin plugin = new GameObject("BepInEx_Manager").AddComponent<BulwarkPlugin>();

            string[] pieces = args.Length == 3 ? args : new[] { "HelmetIron", "ArmorIronChest", "ArmorIronLegs" };
            Player local = Spawn("Local player", 8f, true);
            local.m_helmetItem = Item(pieces[0]);
            local.m_chestItem = Item(pieces[1]);
            local.m_legItem = Item(pieces[2]);
            Spawn("Friend", 12f, false);
            // A remote player's pieces are known only through its ZDO, as the game syncs them.
            Player remote = Spawn("Remote heavy player", 0f, false);
            remote.m_nview.m_zdo.Set(ZDOVars.s_helmetItem, "HelmetPadded".GetStableHashCode());
            remote.m_nview.m_zdo.Set(ZDOVars.s_chestItem, "ArmorPaddedCuirass".GetStableHashCode());
            remote.m_nview.m_zdo.Set(ZDOVars.s_legItem, "ArmorPaddedGreaves".GetStableHashCode());
            GameObject creatureObject = new GameObject("Creature");
            creatureObject.transform.position = new Vector3(20f, 0f, 0f);
            BaseAI creature = creatureObject.AddComponent<BaseAI>();
            creature.m_character = creatureObject.AddComponent<Character>();

            foreach (ItemDrop.ItemData item in new[] { local.m_helmetItem, local.m_chestItem, local.m_legItem })
            {
                Console.WriteLine($"\nTooltip of {item.m_dropPrefab.name}:");
                Console.WriteLine(Localization.instance.Localize(ItemDrop.ItemData.GetTooltip(item, 1, false, 0f)));
            }

            HitData hit = new HitData();
            hit.m_damage.m_blunt = hit.m_damage.m_slash = hit.m_damage.m_pierce = hit.m_damage.m_fire = 50f;
            float health = local.m_health;
            local.RPC_Damage(0L, hit);
            Console.WriteLine($"\nHit of 50 each: blunt {hit.m_damage.m_blunt:0.##}, slash {hit.m_damage.m_slash:0.##}, "
                + $"pierce {hit.m_damage.m_pierce:0.##}, fire {hit.m_damage.m_fire:0.##}; health lost {health - local.m_health:0.##}");
            float stagger = local.m_staggerDamage;
            local.AddStaggerDamage(10f, new Vector3(1f, 0f, 0f));
            Console.WriteLine($"Stagger of 10: {local.m_staggerDamage - stagger:0.##} added");

            Character target = creature.FindEnemy();
            Console.WriteLine($"Creature's target: {(target == null ? "nobody" : target.gameObject.name)}");

            UnityEngine.Object.Destroy(plugin);
            Console.WriteLine($"Unloaded: {new Harmony(BulwarkPlugin.Guid).GetPatchedMethods().Count()} game methods patched.");
        }

        /// <summary>A player at x on the line to the creature, whose view this peer owns or not.</summary>
        private static Player Spawn(string name, float x, bool owned)
        {
            GameObject gameObject = new GameObject(name);
            gameObject.transform.position = new Vector3(x, 0f, 0f);
            Player player = gameObject.AddComponent<Player>();
            player.m_nview = new ZNetView { m_zdo = new ZDO { m_owned = owned } };
            return player;
        }

        private static ItemDrop.ItemData Item(string prefab)
        {
            return new ItemDrop.ItemData { m_dropPrefab = new GameObject(prefab), m_description = $"{prefab}, a piece of armour." };
        }
    }
}
