namespace GrizzlyBulwark.Tests
{
    using GrizzlyBulwark.Configuration;
    using GrizzlyBulwark.Core;
    using HarmonyLib;
    using Xunit;

    /// <summary>One test a job, through the plug-in as the loader joins it.</summary>
    [Collection("Game")]
    public class JobTests
    {
        /// <summary>
        /// The Game collection runs these one at a time, as they share the settings file, the
        /// console, the player list and the settings.
        /// </summary>
        [Fact]
        public void LoadingPatchesAndWritesTheSettingsAndUnloadingUnpatches()
        {
            using (Loaded game = new Loaded())
            {
                Assert.Contains("GrizzlyBulwark 0.1.0 ready, 4 game methods patched.", game.Output.ToString());
                // Defaults as written back on load; resistances are percentages.
                foreach (string entry in new[] { "Bronze = 8", "Iron = 10", "Wolf = 12", "Padded = 14", "Carapace = 16",
                    "Flametal = 18", "DeepNorthHeavy = 20", "StaggerResistance = 50", "AggroPull = true", "AggroRadius = 15" })
                {
                    Assert.Contains(entry, Loaded.Settings);
                }
            }

            Assert.Empty(new Harmony(BulwarkPlugin.Guid).GetPatchedMethods());
        }

        [Fact]
        public void TheFilesValueWinsWithinItsRange()
        {
            // Iron's 30 is taken as it is; AggroRadius 99 is clamped to 60, the top of its range.
            using (new Loaded("[Physical Resistance]\nIron = 30\n[Aggro]\nAggroRadius = 99\n"))
            {
                Assert.Equal(0.3f, ModSettings.ResistanceOf(TankSets.All[1]), 3);
                Assert.Equal(60f, ModSettings.AggroRadius.Value);
            }
        }

        [Fact]
        public void AFullSetTurnsAwayItsShareOfPhysicalDamage()
        {
            using (Loaded game = new Loaded())
            {
                Player player = game.Spawn(0f, true, Loaded.Iron);
                HitData hit = Loaded.Hit();
                player.RPC_Damage(0L, hit);
                // Iron turns away 10% of each physical type and fire passes, so 1000 less 45 × 3
                // and 50 leaves 815.
                Assert.Equal(new[] { 45f, 45f, 45f, 50f },
                    new[] { hit.m_damage.m_blunt, hit.m_damage.m_slash, hit.m_damage.m_pierce, hit.m_damage.m_fire });
                Assert.Equal(815f, player.m_health);
            }
        }

        [Fact]
        public void AFullSetCutsStaggerByItsTiersShare()
        {
            using (Loaded game = new Loaded())
            {
                Player player = game.Spawn(0f, true, Loaded.Iron);
                player.AddStaggerDamage(10f, default);
                // StaggerResistance 50% times Iron's share of 2/7 cuts 10 to about 8.57.
                Assert.Equal(10f * (1f - (0.5f * 2f / 7f)), player.m_staggerDamage, 4);
            }
        }

        [Fact]
        public void ACreaturesChoiceOfAFriendMovesToTheNearestHeavyPlayer()
        {
            using (Loaded game = new Loaded())
            {
                game.Spawn(12f, false);
                game.Spawn(0f, false, Loaded.Padded);
                Player nearest = game.Spawn(8f, true, Loaded.Iron);
                // The friend at 12 is nearest the creature; both heavy players are within 15 of
                // it, and the one at 8 is nearer the creature.
                Assert.Same(nearest, game.Creature(20f).FindEnemy());
            }
        }

        [Fact]
        public void AHeavyPiecesTooltipEndsWithTheSetsLines()
        {
            using (new Loaded())
            {
                Assert.Equal("HelmetIron\n\nBulwark (<color=orange>3</color> parts): <color=orange>Iron</color>"
                    + "\nBlunt, slash and pierce taken: <color=orange>-10%</color>"
                    + "\nStagger buildup: <color=orange>-14%</color>\nDraws enemies off nearby allies",
                    Loaded.Tooltip("HelmetIron"));
            }
        }
    }
}
