/*
 * Checks start-up timing, menu navigation, settings, pause and the return to the menu. Each test
 * presses keys and runs frames through the shared GameDriver, then asserts on the engine's static
 * state and the menu screen objects. Screens are identified by their index in MenuScreens, so
 * every key sequence depends on item order. Simulated trial mode stays on, which locks some modes
 * and the volume settings.
 */
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;
using YEngine;

namespace CanyonViaduct.Tests
{
    [Collection("game")]
    public class StartAndMenuTests
    {
        readonly GameDriver game;

        public StartAndMenuTests(GameDriver game) { this.game = game; }

        [Fact]
        public void StartUpRunsFromTheSplashThroughTwelveSecondsOfLogoToTheStartScreen()
        {
            game.ToMainMenu();
            // FirstSeen holds the elapsed game time at which each state first appeared. The logo
            // starts about 3 seconds in and must last 12 to 12.5 seconds before the start screen.
            double logoStart = game.FirstSeen["FlashScreen"].TotalSeconds;
            Assert.InRange(logoStart, 2.9, 3.5);
            Assert.InRange(game.FirstSeen["StartScreen"].TotalSeconds - logoStart, 12, 12.5);
        }

        [Fact]
        public void ExitFromTheMenusAsksFirstAndYesExits()
        {
            game.ToMainMenu();
            // The first Escape opens the exit confirmation and the second cancels it. The third
            // reopens it, and Enter accepts.
            game.Press(Keys.Escape);
            Assert.True(LevelManager.confirmExit);
            game.Press(Keys.Escape);
            Assert.False(LevelManager.confirmExit);
            game.Press(Keys.Escape);
            game.Press(Keys.Enter, 1);
            Assert.Equal(StateOfGame.Exit, Engine.StateOfGame);
            // Going back to the main menu keeps later tests on the shared game from starting in
            // the Exit state.
            game.ToMainMenu();
        }

        [Fact]
        public void PagesOpenFromTheirItemsAndBackReturns()
        {
            game.ToMainMenu();
            // Each Enter goes one page deeper (0 to 2 to 4 to 9), and each Escape goes back one
            // page, so three of them return to the main menu.
            game.Press(Keys.Down);
            game.Press(Keys.Enter);
            Assert.Same(game.Menus.MenuScreens[2], game.Menus.ActiveScreen);
            game.Press(Keys.Enter);
            Assert.Same(game.Menus.MenuScreens[4], game.Menus.ActiveScreen);
            game.Press(Keys.Enter);
            Assert.Same(game.Menus.MenuScreens[9], game.Menus.ActiveScreen);
            game.Press(Keys.Escape);
            game.Press(Keys.Escape);
            game.Press(Keys.Escape);
            Assert.Same(game.Menus.MenuScreens[0], game.Menus.ActiveScreen);
        }

        [Fact]
        public void NormalModeFromTheMainMenuReachesTheIntroAndPlay()
        {
            game.StartGame();
            // Normal mode maps to the Easy theme with five shopping screens.
            Assert.Equal(GameTheme.Easy, SceneEnv.gameTheme);
            Assert.Equal(5, SceneEnv.NoShoppingScreensPresent);
        }

        /// <summary>
        /// From the main menu this goes down to the item that opens screen 2, then up to the item
        /// that opens the settings page, screen 7.
        /// </summary>
        void ToSettings()
        {
            game.ToMainMenu();
            game.Press(Keys.Down);
            game.Press(Keys.Enter);
            game.Press(Keys.Up);
            game.Press(Keys.Enter);
            Assert.Same(game.Menus.MenuScreens[7], game.Menus.ActiveScreen);
        }

        [Fact]
        public void ALockedModeIsRefusedInTrial()
        {
            game.ToMainMenu();
            // Enter opens the mode list, and Down picks the second mode, which is locked in trial.
            // Five frames later screen 11 is still showing, play has not started and the level is
            // not initialized.
            game.Press(Keys.Enter);
            game.Press(Keys.Down);
            game.Press(Keys.Enter);
            game.Frames(5);
            Assert.Same(game.Menus.MenuScreens[11], game.Menus.ActiveScreen);
            Assert.Equal("Menu", game.State);
            Assert.False(game.Level.Initialized);

            // the trial also locks the volumes of the settings screen
            ToSettings();
            // Down reaches the volume item at index 1. Left would lower it, but its value stays at
            // 1 and MediaPlayer.Volume does not change.
            game.Press(Keys.Down);
            float volume = MediaPlayer.Volume;
            game.Press(Keys.Left);
            Assert.Equal(1f, game.Menus.MenuScreens[7].itemList[1].ComboItem.Value);
            Assert.Equal(volume, MediaPlayer.Volume);
        }

        [Fact]
        public void InvertYFromTheSettingsTurnsTheAimingUpsideDown()
        {
            // Pitch is the aim body's Euler X rotation. Holding Up lowers it with invert on and
            // raises it with invert off.
            float Pitch() => Player.currentGun.Aim.body.EulerRotation.X;
            void ToInvertY()
            {
                ToSettings();
                game.Press(Keys.Up);
            }
            // On this item Right turns invert on and Left turns it off.
            ToInvertY();
            game.Press(Keys.Right);
            Assert.True(Engine.InvertY);
            game.StartGame();
            float before = Pitch();
            game.Press(Keys.Up, 5);
            Assert.True(Pitch() < before);

            ToInvertY();
            game.Press(Keys.Left);
            Assert.False(Engine.InvertY);
            game.StartGame();
            before = Pitch();
            game.Press(Keys.Up, 5);
            Assert.True(Pitch() > before);
        }

        [Fact]
        public void PauseFreezesPlayUntilResumed()
        {
            game.StartGame();
            game.Press(Keys.Escape);
            Assert.True(Engine.IsPaused);
            Assert.Same(game.Menus.PauseScreen, game.Menus.ActiveScreen);
            int money = Player.MoneyLeft;
            // The captured position is compared after two paused seconds, when it must match, and
            // again after resuming, when it must differ.
            var zombie = SceneEnv.lstEnemies[0].body.position;
            game.Seconds(2);
            Assert.Equal(zombie, SceneEnv.lstEnemies[0].body.position);
            game.Press(Keys.Enter);
            Assert.False(Engine.IsPaused);
            Assert.Equal(StateOfGame.Game, Engine.StateOfGame);
            game.Seconds(1);
            Assert.NotEqual(zombie, SceneEnv.lstEnemies[0].body.position);

            // a window out of focus freezes play too and shows only a plain dark slate grey
            object platform = typeof(Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game.Game);
            PropertyInfo isActive = platform.GetType().GetProperty("IsActive");
            isActive.SetValue(platform, false);
            try
            {
                zombie = SceneEnv.lstEnemies[0].body.position;
                game.Frames(5);
                Assert.Equal(zombie, SceneEnv.lstEnemies[0].body.position);
                var pixels = new Color[Engine.GraphicsDevice.Viewport.Width * Engine.GraphicsDevice.Viewport.Height];
                Engine.GraphicsDevice.GetBackBufferData(pixels);
                // Every back buffer pixel must be DarkSlateGray, so nothing else is drawn while
                // the window is out of focus.
                Assert.Equal(0, pixels.Count(pixel => pixel != Color.DarkSlateGray));
            }
            finally
            {
                isActive.SetValue(platform, true);
            }
        }

        [Fact]
        public void BackToMenuFromPauseResetsMoneyAndWeapons()
        {
            game.StartGame();
            Player.MoneyLeft = 6000;
            Player.lstWeapon[1].IsBought = true;
            game.Press(Keys.Escape);
            // Two Downs and Enter pick the pause screen's back-to-menu item. This sets money to 0,
            // unbuys weapon 1 and refills weapon 0 to 500 bullets.
            game.Press(Keys.Down);
            game.Press(Keys.Down);
            game.Press(Keys.Enter);
            game.Frames(3);
            Assert.Equal("Menu", game.State);
            Assert.Same(game.Menus.MenuScreens[0], game.Menus.ActiveScreen);
            Assert.Equal(0, Player.MoneyLeft);
            Assert.False(Player.lstWeapon[1].IsBought);
            Assert.Equal(500, Player.lstWeapon[0].totalbullets);
        }
    }
}
