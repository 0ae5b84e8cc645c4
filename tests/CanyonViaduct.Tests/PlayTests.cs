/*
 * Each test plays the one shared game through GameDriver. It starts a run with StartGame, writes
 * the game's static state (SceneEnv, Player, the zombies) straight into the scene it needs, then
 * advances game time and asserts on the statics the game updates. The game is never rebuilt
 * between tests, so StartGame returns to the menu through the game's own reset, and a test that
 * changes a setting other tests rely on puts it back in a finally block.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using SynapseGaming.LightingSystem.Core;
using Xunit;
using YEngine;

namespace CanyonViaduct.Tests
{
    /// <summary>
    /// xUnit hands every class in this collection the same GameDriver fixture and runs them one at
    /// a time, never in parallel.
    /// </summary>
    [Collection("game")]
    public class PlayTests
    {
        readonly GameDriver game;

        public PlayTests(GameDriver game) { this.game = game; }

        // Every zombie but the first is put out of play; the first stands where given, walking to target.
        static Enemy OneZombieAt(Vector3 position, Vector3 target)
        {
            foreach (Enemy other in SceneEnv.lstEnemies)
            {
                other.state = EnemyState.Walk;
                other.body.position = new Vector3(5000, 0, 5000);
                other.body.AnimationSceneObject.Visibility = ObjectVisibility.None;
            }
            // The loop also moved and hid the first zombie, so its position and visibility are set
            // again here; its state stays Walk.
            Enemy zombie = SceneEnv.lstEnemies[0];
            zombie.body.position = position;
            zombie.target.targetPos = target;
            zombie.isTargetOnSlabs = false;
            zombie.body.AnimationSceneObject.Visibility = ObjectVisibility.Rendered;
            return zombie;
        }

        static Vector3 AlongTheAim(float distance)
        {
            // Gives the point that lies distance units from the aim's body towards the camera's
            // look-at point, along the unit direction between the two.
            Vector3 aim = Player.currentGun.Aim.body.Position;
            return aim + Vector3.Normalize(Engine.camera.LookAt - aim) * distance;
        }

        [Fact]
        public void AShotAlongTheCameraKillsTheZombieInFrontAndPays()
        {
            game.StartGame();
            // The zombie stands 120 units down the line of fire, and its target lies 500 units
            // further along z.
            Enemy zombie = OneZombieAt(AlongTheAim(120), AlongTheAim(120) + new Vector3(0, 0, 500));
            game.Press(Keys.Space);
            game.Seconds(0.5);
            Assert.Equal(EnemyState.Dead, zombie.state);
            Assert.Equal("Die Down", zombie.body.animationController.AnimationClip.Name);
            // The extra second lets the kill be counted and paid: one kill gives 100 money and a
            // score of 100, and one of the gun's 500 rounds is spent.
            game.Seconds(1);
            Assert.Equal(1, SceneEnv.NoofEnemyshots);
            Assert.Equal(100, Player.MoneyLeft);
            Assert.Equal("100", SceneEnv.scoreString);
            Assert.Equal(499, Player.currentGun.totalbullets);
        }

        [Fact]
        public void AMissedShotEndsInTheGroundAndKillsNothing()
        {
            game.StartGame();
            // This spot is off the line of fire, so the bullet has nothing to hit.
            OneZombieAt(new Vector3(300, 1000, 1300), new Vector3(300, 1000, 1400));
            game.Press(Keys.Space);
            Assert.Contains(SceneEnv.machineGun.lstbullet, bullet => bullet.isActive);
            game.Seconds(3);
            Assert.DoesNotContain(SceneEnv.machineGun.lstbullet, bullet => bullet.isActive);
            Assert.Equal(0, SceneEnv.NoofEnemyshots);
            Assert.Equal(0, Player.MoneyLeft);

            // An automatic gun held down stops firing when its count reaches zero; the last shot still sounds.
            Player.currentGun.isAutomatic = true;
            Player.currentGun.totalbullets = 1;
            // The sound name is cleared so that the assertion below shows the last shot set it
            // again.
            Engine.GameSound.SoundName = "";
            try { game.Press(Keys.Space, 10); }
            finally { Player.currentGun.isAutomatic = false; }
            Assert.Equal(0, Player.currentGun.totalbullets);
            Assert.Equal("machine_gun_sound_4", Engine.GameSound.SoundName);
            // The bullets from the earlier shot are gone by now, so the only active bullet is the
            // one the last round fired.
            Assert.Single(SceneEnv.machineGun.lstbullet, bullet => bullet.isActive);
        }

        [Fact]
        public void AZombieWalksToTheCivilianAndHurtsHim()
        {
            game.StartGame();
            Vector3 civilian = SceneEnv.Avatar.body.Position;
            // The zombie starts 20 units from the civilian and walks straight at him. After a
            // second it is 5 to 18 units away, but he is not hurt yet; three seconds later he is.
            Enemy zombie = OneZombieAt(civilian + new Vector3(0, 0, 20), civilian);
            game.Seconds(1);
            Assert.InRange(Vector3.Distance(zombie.body.position, civilian), 5, 18);
            Assert.Equal(100, SceneEnv.avatarHealth);
            game.Seconds(3);
            Assert.Equal("Help", SceneEnv.scoreString);
            Assert.True(SceneEnv.avatarHealth < 100);
        }

        [Fact]
        public void AZombieAtAPillarKnocksItDown()
        {
            game.StartGame();
            Pillar pillar = SceneEnv.lstUpPillars[0];
            Assert.Equal(PillarState.Standing, pillar.pillarState);
            // The zombie starts 2 units from the pillar, and its target lies further out on the
            // same side.
            OneZombieAt(pillar.body.Position + new Vector3(0, 0, 2), pillar.body.Position + new Vector3(0, 0, 100));
            game.Seconds(1);
            Assert.Equal(PillarState.Fell, pillar.pillarState);
        }

        [Fact]
        public void EnoughKillsEndTheLevelAndAStartsTheNextWithMoreZombies()
        {
            game.StartGame();
            // Meeting the kill quota ends the level within a few frames. The high-score row shows
            // that the first quota is 20, and after the next level starts it is 30.
            SceneEnv.NoofEnemyshots = SceneEnv.enemiesTobeKilled;
            game.Frames(5);
            Assert.Equal("LevelEndScreen", game.State);
            Assert.Equal("Ready for More Action?", SceneEnv.LevelEndFailMessage);
            Assert.Contains(HighScores.Table, row => row.Level == 1 && row.EnemiesKilled == 20 && row.Mode == "Normal");
            game.Press(Keys.A);
            game.Seconds(2.5);
            // Levels count from 0, so 1 here is the second level.
            Assert.Equal(1, SceneEnv.currentLevel);
            Assert.Equal(30, SceneEnv.enemiesTobeKilled);
            Assert.Equal(0, SceneEnv.NoofEnemyshots);
            game.Seconds(1);
            Assert.Equal("Run", game.State);
        }

        [Fact]
        public void ADeadCivilianOrSpentAmmoFailsTheLevelAndGivesBackItsStart()
        {
            game.StartGame();
            // Money and rounds are set to values other than a level's start, so the assertions
            // below show the failure reset them.
            Player.MoneyLeft = 300;
            Player.currentGun.totalbullets = 40;
            SceneEnv.avatarHealth = 0;
            game.Frames(5);
            Assert.Equal("LevelEndScreen", game.State);
            Assert.True(SceneEnv.IsLevelFailHappened);
            Assert.Contains("Try Again?", SceneEnv.LevelEndFailMessage);
            Assert.Equal(0, Player.MoneyLeft);
            Assert.Equal(500, Player.lstAvailableWeapons[0].totalbullets);
            Assert.Equal(100, SceneEnv.avatarHealth);

            // The second run fails on ammo instead. It is still running two seconds after the
            // rounds reach zero and has failed 1.5 seconds later, with the weapon refilled.
            game.StartGame();
            Player.lstAvailableWeapons[0].totalbullets = 0;
            game.Seconds(2);
            Assert.Equal("Run", game.State);
            game.Seconds(1.5);
            Assert.Equal("LevelEndScreen", game.State);
            Assert.Equal(500, Player.lstAvailableWeapons[0].totalbullets);
        }

        [Fact]
        public void CiviliansAtTheFarRimEndTheGameAfterTheFinishSceneAndAStartsOver()
        {
            // The full game is switched on for this test and switched back in the finally block,
            // because later tests on the same game expect trial mode.
            Guide.SimulateTrialMode = false;
            try
            {
                game.Frames(2);
                game.StartGame();
                // The third level (levels count from 0), with money and a bridge slab, and the
                // civilian placed at the avatar's finish position.
                SceneEnv.currentLevel = 2;
                Player.MoneyLeft = 5000;
                Player.lstWeapon[(int)WeaponIndex.Bridge].noOfslabs = 1;
                SceneEnv.lstslabs.Add(game.Game.CreateSlab(new Vector3(0, 1000, 1025)));
                SceneEnv.Avatar.body.Position = SceneEnv.avatarFDVec;
                SceneEnv.NoofEnemyshots = SceneEnv.enemiesTobeKilled;
                // The finish scene is under way after 250 frames while the game is still running,
                // and the end screen follows 60 frames later.
                game.Frames(250);
                Assert.Equal("Run", game.State);
                Assert.True(SceneEnv.IsLevel1FinishSceneToStart);
                game.Frames(60);
                Assert.Equal("EndScreen", game.State);
                game.Press(Keys.A);
                // Pressing A on the end screen starts over: the level, money, slabs and slab list
                // are all reset.
                Assert.Equal(0, SceneEnv.currentLevel);
                Assert.Equal(0, Player.MoneyLeft);
                Assert.Equal(0, Player.lstWeapon[(int)WeaponIndex.Bridge].noOfslabs);
                Assert.Empty(SceneEnv.lstslabs);
            }
            finally
            {
                Guide.SimulateTrialMode = true;
            }
        }
    }
}
