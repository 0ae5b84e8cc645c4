/*
 * Drives the game through the shared GameDriver to check the high-score table and the trial
 * limits. Winning a level records an entry. In trial mode unloading writes no save file and play
 * returns to the main menu after level three. A full game saves the table on unload and reads it
 * back. Tests set static state such as HighScores.Table and SceneEnv directly before running
 * frames, so each one sets up what it asserts on.
 */
using System.IO;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;
using YEngine;

namespace CanyonViaduct.Tests
{
    [Collection("game")]
    public class ScoresAndTrialTests
    {
        readonly GameDriver game;

        public ScoresAndTrialTests(GameDriver game) { this.game = game; }

        /// <summary>
        /// The save file lives under the driver's save folder, and tests delete or overwrite it to
        /// control what LoadProfile and UnloadContent see.
        /// </summary>
        string SaveFile => Path.Combine(game.SaveFolder, "CanyonViaduct", "HighScores.txt");

        [Fact]
        public void AWonLevelShowsInTheHallOfFameBestFirst()
        {
            HighScores.Table.Clear();
            HighScores.SaveHighScore("Player", 1, 20, "Normal");
            game.StartGame();
            SceneEnv.currentLevel = 1;
            // With both counts at 30 the level ends within five frames, and the new entry (level
            // 2, 30 kills) must sort above the seeded level 1 entry.
            SceneEnv.NoofEnemyshots = SceneEnv.enemiesTobeKilled = 30;
            game.Frames(5);
            Assert.Equal("LevelEndScreen", game.State);
            Assert.Equal(2, HighScores.Table[0].Level);
            Assert.Equal(30, HighScores.Table[0].EnemiesKilled);
            Assert.Equal("Player", HighScores.Table[0].PlayerName);
            Assert.Equal(1, HighScores.Table[1].Level);
            game.ToMainMenu();
            game.Press(Keys.Up);
            game.Press(Keys.Up);
            game.Press(Keys.Enter);
            Assert.Same(game.Menus.HighScoreScreen, game.Menus.ActiveScreen);
        }

        [Fact]
        public void TheTrialSavesNothingAndEndsAfterLevelThree()
        {
            // Removing any earlier file means the Exists check below shows that the trial unload
            // wrote nothing.
            if (File.Exists(SaveFile))
                File.Delete(SaveFile);
            HighScores.SaveHighScore("Player", 1, 20, "Normal");
            game.Call("UnloadContent");
            Assert.False(File.Exists(SaveFile));

            game.StartGame();
            // Starting at level three in trial mode, the run ends within three frames and resets
            // the level to 0. The main menu then holds five items, one more than the four a full
            // game shows.
            SceneEnv.currentLevel = 3;
            game.Frames(3);
            Assert.Equal("Menu", game.State);
            Assert.Equal(0, SceneEnv.currentLevel);
            Assert.Same(game.Menus.MenuScreens[0], game.Menus.ActiveScreen);
            Assert.Equal(5, game.Menus.MenuScreens[0].itemList.Count);
        }

        [Fact]
        public void UnlockFullGameAnswersUnpaidAndChangesNothing()
        {
            game.ToMainMenu();
            game.Press(Keys.Up);
            // This selects the unlock item at index 4, and the asserts show trial mode and the
            // main menu both stay as they were.
            game.Press(Keys.Enter);
            Assert.True(Guide.IsTrialMode);
            Assert.Same(game.Menus.MenuScreens[0], game.Menus.ActiveScreen);
            Assert.Equal("Unlock FullGame", game.Menus.MenuScreens[0].itemList[4].Text);
        }

        [Fact]
        public void AFullGameSavesTheTableOnExitReadsItBackAndUnlocksTheModes()
        {
            // The finally block turns simulated trial back on so the other tests in the shared
            // collection still run in trial.
            Guide.SimulateTrialMode = false;
            try
            {
                game.Frames(2);
                Assert.Equal(4, game.Menus.MenuScreens[0].itemList.Count);
                HighScores.Table.Clear();
                HighScores.SaveHighScore("Player", 2, 30, "Expert");
                game.Call("UnloadContent");
                HighScores.Table.Clear();
                game.LevelManager.LoadProfile();
                Assert.Single(HighScores.Table);
                Assert.Equal("Expert", HighScores.Table[0].Mode);
                // An unreadable file leaves the table empty after LoadProfile.
                File.WriteAllText(SaveFile, "not a score");
                game.LevelManager.LoadProfile();
                Assert.Empty(HighScores.Table);
                // Mode 2 is open only in the full game and maps to the Killer theme.
                game.StartGame(2);
                Assert.Equal(GameTheme.Killer, SceneEnv.gameTheme);
            }
            finally
            {
                Guide.SimulateTrialMode = true;
            }
        }
    }
}
