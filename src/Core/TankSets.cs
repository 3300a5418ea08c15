namespace GrizzlyBulwark.Core
{
    using System.Collections.Generic;

    /// <summary>
    ///     One armour set and the three item prefabs that make it up.
    /// </summary>
    internal sealed class TankSet
    {
        /// <summary>
        /// Tier is not a constructor argument. The static constructor assigns it from the set's
        /// position in Sets.
        /// </summary>
        public TankSet(string id, string displayName, string helmet, string chest, string legs)
        {
            Id = id;
            DisplayName = displayName;
            Helmet = helmet;
            Chest = chest;
            Legs = legs;
        }

        /// <summary>Stable key used for the configuration sections, so renaming a display string later
        /// does not orphan everyone's settings file.</summary>
        public string Id { get; }

        public string DisplayName { get; }

        /// <summary>Item prefab names.</summary>
        public string Helmet { get; }

        public string Chest { get; }

        public string Legs { get; }

        /// <summary>
        ///     Where the set sits in heaviness order, counted from zero at the first set in <see cref="TankSets.All" />.
        /// </summary>
        public int Tier { get; internal set; }
    }

    /// <summary>
    ///     The mod's own definition of "heavy": a full three-piece set, because a single heavy helmet is
    ///     a much better trade than a full set and would make the bonus a disguised head piece.
    /// </summary>
    internal static class TankSets
    {
        /// <summary>
        /// Order matters: the array index becomes Tier. Tier sets the suggested resistance and each
        /// set's share of stagger resistance, so inserting or reordering changes the numbers for
        /// every later set. Id is the settings key and must stay unique.
        /// </summary>
        private static readonly TankSet[] Sets =
        {
            new TankSet("Bronze", "Bronze", "HelmetBronze", "ArmorBronzeChest", "ArmorBronzeLegs"),
            new TankSet("Iron", "Iron", "HelmetIron", "ArmorIronChest", "ArmorIronLegs"),
            // The prefab really is HelmetDrake: Wolf's helmet came along with the Wolf set rather than
            // existing under a wolf name.
            new TankSet("Wolf", "Wolf", "HelmetDrake", "ArmorWolfChest", "ArmorWolfLegs"),
            new TankSet("Padded", "Padded", "HelmetPadded", "ArmorPaddedCuirass", "ArmorPaddedGreaves"),
            new TankSet("Carapace", "Carapace", "HelmetCarapace", "ArmorCarapaceChest", "ArmorCarapaceLegs"),
            new TankSet("Flametal", "Flametal", "HelmetFlametal", "ArmorFlametalChest", "ArmorFlametalLegs"),
            new TankSet("DeepNorthHeavy", "Deep North heavy", "HelmetDNHeavy", "ArmorDeepNorthHeavyChest", "ArmorDeepNorthHeavylegs")
        };

        /// <summary>
        /// Case-insensitive lookup by drop prefab name, used for items.
        /// </summary>
        private static readonly Dictionary<string, TankSet> ByPiece =
            new Dictionary<string, TankSet>(System.StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Keyed by GetStableHashCode of the same names, which is what the equipment ints read from
        /// the ZDO are compared against.
        /// </summary>
        private static readonly Dictionary<int, TankSet> ByPieceHash = new Dictionary<int, TankSet>();

        static TankSets()
        {
            for (int i = 0; i < Sets.Length; i++)
            {
                TankSet set = Sets[i];
                set.Tier = i;

                // The indexer overwrites rather than throwing, so a piece name shared by two sets
                // would map to the later one.
                ByPiece[set.Helmet] = set;
                ByPiece[set.Chest] = set;
                ByPiece[set.Legs] = set;

                ByPieceHash[set.Helmet.GetStableHashCode()] = set;
                ByPieceHash[set.Chest.GetStableHashCode()] = set;
                ByPieceHash[set.Legs.GetStableHashCode()] = set;
            }
        }

        /// <summary>Heavy sets in heaviness order, lightest first.</summary>
        public static IReadOnlyList<TankSet> All => Sets;

        /// <summary>Index of the heaviest set, which anchors the scaling of stagger resistance.</summary>
        public static int TopTier => Sets.Length - 1;

        /// <summary>The heavy set a player is actually wearing, or null.</summary>
        public static TankSet Worn(Player player)
        {
            if (player == null)
            {
                return null;
            }

            // A filled helmet slot means the equipment objects are used. Otherwise the answer
            // comes from the player's synced ZDO values.
            return player.m_helmetItem != null ? FromItems(player) : FromNetwork(player);
        }

        private static TankSet FromItems(Player player)
        {
            // All three slots must resolve to the same set. An empty slot, a non-heavy piece or a
            // mixed piece gives null.
            TankSet helmet = SetOf(player.m_helmetItem);
            if (helmet == null)
            {
                return null;
            }

            return helmet == SetOf(player.m_chestItem) && helmet == SetOf(player.m_legItem) ? helmet : null;
        }

        private static TankSet FromNetwork(Player player)
        {
            // A missing or invalid view yields null instead of throwing.
            ZDO zdo = player.m_nview != null && player.m_nview.IsValid() ? player.m_nview.GetZDO() : null;
            if (zdo == null)
            {
                return null;
            }

            TankSet helmet = SetOf(zdo.GetInt(ZDOVars.s_helmetItem));
            if (helmet == null)
            {
                return null;
            }

            return helmet == SetOf(zdo.GetInt(ZDOVars.s_chestItem)) && helmet == SetOf(zdo.GetInt(ZDOVars.s_legItem))
                ? helmet
                : null;
        }

        private static TankSet SetOf(int prefabHash)
        {
            // 0 is treated as an empty slot and never looked up.
            return prefabHash != 0 && ByPieceHash.TryGetValue(prefabHash, out TankSet set) ? set : null;
        }

        /// <summary>The heavy set an item belongs to, which is what the tooltip wants.</summary>
        public static TankSet Of(ItemDrop.ItemData item)
        {
            return SetOf(item);
        }

        private static TankSet SetOf(ItemDrop.ItemData item)
        {
            // The prefab rather than m_shared.m_name, which is a localization key and not a stable id.
            return item?.m_dropPrefab != null && ByPiece.TryGetValue(item.m_dropPrefab.name, out TankSet set) ? set : null;
        }
    }
}
