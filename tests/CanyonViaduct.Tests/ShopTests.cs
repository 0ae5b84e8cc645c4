using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;
using YEngine;

namespace CanyonViaduct.Tests
{
    [Collection("game")]
    public class ShopTests
    {
        readonly GameDriver game;

        public ShopTests(GameDriver game) { this.game = game; }

        /// <summary>
        /// The field is read by name, so renaming selectedIndex breaks these tests.
        /// </summary>
        int Selected => (int)game.Field("selectedIndex");

        void ToShop(int money, int mode = 0)
        {
            game.StartGame(mode);
            SceneEnv.NoofEnemyshots = SceneEnv.enemiesTobeKilled;
            game.Frames(5);
            game.Press(Keys.X);
            Assert.Equal("Shoppingscreen", game.State);
            // Money is set once the shop is open, after any level payout. The sound is cleared so
            // beep checks see only new sounds.
            Player.MoneyLeft = money;
            Engine.GameSound.SoundName = "";
        }

        // R or L, then the slide to the next item
        void Browse(Keys key, int times = 1)
        {
            for (int i = 0; i < times; i++)
            {
                game.Press(key);
                // This lets the slide to the next item finish before the next key.
                game.Frames(70);
            }
        }

        void Finish()
        {
            game.Press(Keys.C);
            game.Seconds(3);
            Assert.Equal("Run", game.State);
        }

        [Fact]
        public void BuyingWithTooLittleMoneyBeepsAndChangesNothing()
        {
            ToShop(30);
            game.Press(Keys.A);
            Assert.Equal("beep_sound_1", Engine.GameSound.SoundName);
            Assert.Equal(30, Player.MoneyLeft);
            Assert.Equal(500, Player.lstWeapon[0].totalbullets);
            // Item 0 sells 20 bullets for 50, taking the money to exactly 0.
            Player.MoneyLeft = 50;
            game.Press(Keys.A);
            Assert.Equal(0, Player.MoneyLeft);
            Assert.Equal(520, Player.lstWeapon[0].totalbullets);
            Finish();
        }

        [Fact]
        public void ASlabBeyondFiveNeedsABridgeTowerAndBoughtSlabsAreLaidNextLevel()
        {
            ToShop(20000);
            Browse(Keys.R, 2);
            Assert.Equal(2, Selected);
            int totalSlabs = Player.lstWeapon[2].totalslabs;
            // Six tries buy five slabs for 5000, 1000 each. The sixth beeps until a bridge tower
            // is owned.
            for (int i = 0; i < 6; i++)
                game.Press(Keys.A);
            Assert.Equal(5, Player.lstWeapon[2].noOfslabs);
            Assert.Equal(totalSlabs + 5, Player.lstWeapon[2].totalslabs);
            Assert.Equal(15000, Player.MoneyLeft);
            Assert.Equal("beep_sound_1", Engine.GameSound.SoundName);
            Browse(Keys.R);
            game.Press(Keys.A);
            Assert.Equal(1, SceneEnv.NoOfBridgeTowersBought);
            Browse(Keys.L);
            // The tower and the sixth slab together take 6000, from 15000 to 9000.
            game.Press(Keys.A);
            Assert.Equal(6, Player.lstWeapon[2].noOfslabs);
            Assert.Equal(9000, Player.MoneyLeft);
            float civilian = SceneEnv.Avatar.body.Position.Z;
            Finish();
            Assert.Equal(6, SceneEnv.lstslabs.Count);
            Assert.True(SceneEnv.Avatar.body.Position.Z < civilian);
        }

        [Fact]
        public void TheLauncherOnceBoughtJoinsTheWeaponsSellsRocketsAndFires()
        {
            ToShop(6000);
            Browse(Keys.R);
            game.Press(Keys.A);
            Assert.Contains(SceneEnv.missileLancher, Player.lstAvailableWeapons);
            // The launcher costs 5000, and five rockets then cost 300.
            Assert.Equal(1000, Player.MoneyLeft);
            game.Press(Keys.A);
            Assert.Equal(5, SceneEnv.missileLancher.totalbullets);
            Assert.Equal(700, Player.MoneyLeft);
            Finish();
            game.Press(Keys.E);
            Assert.Same(SceneEnv.missileLancher, Player.currentGun);
            game.Press(Keys.Space);
            Assert.Equal(4, SceneEnv.missileLancher.totalbullets);
        }

        [Fact]
        public void CivilianHealthRefillsTheWeakestCivilianAndStopsAtAHundred()
        {
            ToShop(1000);
            Browse(Keys.R, 4);
            SceneEnv.avatarHealth = 95;
            // Health at 95 is capped at 100 for 200. A buy at full health costs nothing and beeps.
            game.Press(Keys.A);
            Assert.Equal(100, SceneEnv.avatarHealth);
            Assert.Equal(800, Player.MoneyLeft);
            game.Press(Keys.A);
            Assert.Equal(800, Player.MoneyLeft);
            Assert.Equal("beep_sound_1", Engine.GameSound.SoundName);
            Finish();
        }

        [Fact]
        public void CatwalksAreOfferedOnlyInExpertAndKiller()
        {
            ToShop(10000);
            // Normal has five shop items, so five R presses stop on index 4. Expert adds a sixth,
            // the catwalks at index 5, and Expert is locked in trial.
            Browse(Keys.R, 5);
            Assert.Equal(4, Selected);
            Finish();
            Guide.SimulateTrialMode = false;
            try
            {
                ToShop(10000, 1);
                Assert.Equal(6, SceneEnv.NoShoppingScreensPresent);
                Browse(Keys.R, 5);
                Assert.Equal(5, Selected);
                game.Press(Keys.A);
                Assert.Equal(1, SceneEnv.NoOfSmallBridgesBought);
                Finish();
            }
            finally
            {
                Guide.SimulateTrialMode = true;
            }
        }
    }
}
