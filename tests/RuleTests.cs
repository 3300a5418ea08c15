namespace GrizzlyBulwark.Tests
{
    using GrizzlyBulwark.Configuration;
    using GrizzlyBulwark.Core;
    using UnityEngine;
    using Xunit;

    /// <summary>The rules that the jobs rest on.</summary>
    [Collection("Game")]
    public class RuleTests
    {
        [Fact]
        public void OnlyOneWholeSetCountsAsWornAndARemotePlayersComesFromItsZdo()
        {
            using (Loaded game = new Loaded())
            {
                // A mixed set, a missing leg piece and a remote mix all count as no set.
                Assert.Null(TankSets.Worn(game.Spawn(0f, true, "HelmetIron", "ArmorBronzeChest", "ArmorIronLegs")));
                Assert.Null(TankSets.Worn(game.Spawn(0f, true, "HelmetIron", "ArmorIronChest")));
                Assert.Null(TankSets.Worn(game.Spawn(0f, false, "HelmetPadded", "ArmorPaddedCuirass", "ArmorIronLegs")));
                Assert.Equal("Padded", TankSets.Worn(game.Spawn(0f, false, Loaded.Padded)).Id);
            }
        }

        [Fact]
        public void ASetAtZeroResistanceIsDroppedEverywhere()
        {
            // Iron at 0 means no stagger cut, the full 200 damage, the plain tooltip and no pull.
            using (Loaded game = new Loaded("[Physical Resistance]\nIron = 0\n"))
            {
                Player friend = game.Spawn(12f, false);
                Player player = game.Spawn(8f, true, Loaded.Iron);
                player.AddStaggerDamage(10f, default);
                player.RPC_Damage(0L, Loaded.Hit());
                Assert.Equal(10f, player.m_staggerDamage);
                Assert.Equal(800f, player.m_health);
                Assert.Equal("HelmetIron", Loaded.Tooltip("HelmetIron"));
                Assert.Same(friend, game.Creature(20f).FindEnemy());
            }
        }

        [Fact]
        public void AHitOrStaggerOnAPlayerThisPeerDoesNotOwnIsLeftAsItCame()
        {
            using (Loaded game = new Loaded())
            {
                // Unowned, so even a full padded set changes nothing.
                Player remote = game.Spawn(0f, false, Loaded.Padded);
                remote.AddStaggerDamage(10f, default);
                remote.RPC_Damage(0L, Loaded.Hit());
                Assert.Equal(10f, remote.m_staggerDamage);
                Assert.Equal(800f, remote.m_health);
            }
        }

        [Fact]
        public void AggroLeavesTheChoiceAloneWhenNoHeavyPlayerMayTakeIt()
        {
            using (Loaded game = new Loaded())
            {
                Player friend = game.Spawn(12f, false);
                BaseAI creature = game.Creature(20f);
                // At 40 the heavy player is 28 from the friend, beyond the default AggroRadius of
                // 15.
                Player heavy = game.Spawn(40f, true, Loaded.Iron);
                Assert.Same(friend, creature.FindEnemy());

                heavy.transform.position = new Vector3(8f, 0f, 0f);
                heavy.m_health = 0f;
                Assert.Same(friend, creature.FindEnemy());
                heavy.m_health = 1000f;
                heavy.m_aiSkipTarget = true;
                Assert.Same(friend, creature.FindEnemy());
                heavy.m_aiSkipTarget = false;
                ModSettings.AggroRadius.Value = 0f;
                Assert.Same(friend, creature.FindEnemy());
                ModSettings.AggroRadius.Value = 15f;
                ModSettings.AggroPull.Value = false;
                Assert.Same(friend, creature.FindEnemy());
                ModSettings.AggroPull.Value = true;
                // At 13 this padded player is 7 from the creature, nearer than the friend.
                Player heavyFriend = game.Spawn(13f, false, Loaded.Padded);
                Assert.Same(heavyFriend, creature.FindEnemy());
                UnityEngine.Object.Destroy(heavyFriend);

                // At -2 the heavy player is 14 from the friend but 22 from the creature, out of a
                // view range of 10.
                heavy.transform.position = new Vector3(-2f, 0f, 0f);
                creature.m_viewRange = 10f;
                Assert.Same(friend, creature.FindEnemy());
                creature.m_viewRange = 30f;
                Assert.Same(heavy, creature.FindEnemy());
            }
        }

        [Fact]
        public void TheTooltipLeavesOutTheStaggerAndAggroLinesWhenTheyAreOff()
        {
            // Stagger at 0 and the pull turned off drop those two lines.
            using (new Loaded("[Stagger]\nStaggerResistance = 0\n[Aggro]\nAggroPull = false\n"))
            {
                Assert.EndsWith("<color=orange>Iron</color>\nBlunt, slash and pierce taken: <color=orange>-10%</color>",
                    Loaded.Tooltip("HelmetIron"));
            }
        }

        [Fact]
        public void APatchThatThrowsLeavesTheGamesResultAndReportsIt()
        {
            using (Loaded game = new Loaded())
            {
                Player player = game.Spawn(0f, true, Loaded.Iron);
                // Without a ZDO the patch throws; the game's 200 damage still lands and the error
                // is logged.
                player.m_nview.m_zdo = null;
                player.RPC_Damage(0L, Loaded.Hit());
                Assert.Equal(800f, player.m_health);
                Assert.Contains("applying heavy armour resistance: System.NullReferenceException", game.Output.ToString());
            }
        }
    }
}
