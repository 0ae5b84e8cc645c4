using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using YEngine;

namespace CanyonViaduct.Tests
{
    // Runs the real game (one per test run: the game keeps its state in statics) frame by frame on game time the
    // test gives it, with the keys the test holds down. It needs a display (Xvfb).
    public sealed class GameDriver : IDisposable
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// Keys added to this list count as held down in the frames that follow, which is how Press
        /// drives the game. It is looked up once, by reflection, for the whole run.
        /// </summary>
        static readonly List<Keys> keys = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        TimeSpan total;

        public GameDriver()
        {
            // Each driver gets its own save folder, which Dispose deletes. The variable is set
            // before the game is created, so anything the game saves lands there.
            SaveFolder = Path.Combine(Path.GetTempPath(), "canyon-viaduct-tests-" + Guid.NewGuid());
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", SaveFolder);
            Game = new TemplateGame();
            // One frame is run so the game is set up before the tests call Update and Draw
            // themselves.
            Game.RunOneFrame();
        }

        public TemplateGame Game { get; }
        public string SaveFolder { get; }
        public string State => Field("gameState").ToString();
        public LevelManager LevelManager => (LevelManager)Field("levelManager");
        public MenuSystem Menus => LevelManager.MenuSystem;
        // the game time at which each game state was first seen
        public Dictionary<string, TimeSpan> FirstSeen { get; } = new Dictionary<string, TimeSpan>();
        public Level Level => (Level)Field("level1");

        public object Field(string name) => typeof(TemplateGame).GetField(name, Private).GetValue(Game);

        public object Call(string method, params object[] arguments) => typeof(TemplateGame).GetMethod(method, Private).Invoke(Game, arguments);

        public void Frames(int count)
        {
            // The step is fixed, so 60 frames are always one second of game time, however fast the
            // machine runs.
            TimeSpan step = TimeSpan.FromSeconds(1 / 60.0);
            for (int i = 0; i < count; i++)
            {
                total += step;
                var time = new GameTime(total, step);
                Call("Update", time);
                Call("Draw", time);
                // TryAdd keeps only the first time a state is seen.
                FirstSeen.TryAdd(State, total);
            }
        }

        /// <summary>
        /// This rounds up and never runs short: 0.5 s gives 30 frames, and 1.01 s gives 61.
        /// </summary>
        public void Seconds(double seconds) => Frames((int)Math.Ceiling(seconds * 60));

        public void Press(Keys key, int frames = 2)
        {
            keys.Add(key);
            Frames(frames);
            keys.Remove(key);
            // The game gets two frames with the key up, so it sees the release before any next
            // press.
            Frames(2);
        }

        // From wherever the game is, on to the main menu through the game's own reset.
        public void ToMainMenu()
        {
            if (State == "SunburnScreen" || State == "FlashScreen")
                Seconds(16);
            if (State == "StartScreen")
                Press(Keys.Enter);
            else
            {
                Engine.IsGameInShopping = false;
                Call("BackToMenuReset");
                LevelManager.BacktoMenuResetConditions();
            }
            Frames(3);
            if (Menus.ActiveScreen == Menus.StartScreen) // the trial starts anew on the start screen
                Press(Keys.Enter);
            Assert.Equal("Menu", State);
        }

        // Main menu → Play Game → the mode (0 Normal) → intro → caption → Run.
        public void StartGame(int mode = 0)
        {
            ToMainMenu();
            Press(Keys.Enter);
            for (int i = 0; i < mode; i++)
                Press(Keys.Down);
            Press(Keys.Enter);
            // This waits at most 120 frames, two seconds of game time, for the intro.
            for (int i = 0; i < 120 && State != "IntroScreen"; i++)
                Frames(1);
            Assert.Equal("IntroScreen", State);
            Press(Keys.X);
            Seconds(1);
            Press(Keys.A);
            Assert.Equal("Run", State);
        }

        public void Dispose()
        {
            Game.Dispose();
            if (Directory.Exists(SaveFolder))
                Directory.Delete(SaveFolder, true);
        }
    }

    /// <summary>
    /// Tests in the "game" collection share this one GameDriver and never run in parallel with each
    /// other.
    /// </summary>
    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameDriver> { }
}
