// Stand-in for YEngine (see Engine.cs): levels, the level manager that runs the menus from the keyboard and the
// pad, the storage of the profile and the high scores.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace YEngine
{
    public enum DecisionState { None, Yes }

    // StartScreen: the menus show; InLevel: a level is played; TitleToStartMenu: the game asks to go back to the menus.
    public enum LevelManagerState { StartScreen, TitleToStartMenu, InLevel }

    public static class LevelStatesList
    {
        // the screen of a level that shows while it is played
        public const int Menu = 1;
    }

    public class GameScreen
    {
        public bool Visible { get; set; }
    }

    public class Level
    {
        // 0: the menu background, 1: the level being played
        readonly GameScreen[] screens = { new GameScreen(), new GameScreen() };

        public Level(string name, int id, Vector3 position) { }

        public bool Initialized { get; set; }
        public bool LevelThresholdReached { get; set; }
        public GameScreen this[int index] => screens[index];
    }

    public class HighScoreData
    {
        public string PlayerName;
        public int Level;
        public int EnemiesKilled;
        public string Mode;
    }

    // The Hall of Fame: the ten best won levels, highest level first, then most kills.
    public static class HighScores
    {
        public static List<HighScoreData> Table { get; } = new List<HighScoreData>();

        public static void SaveHighScore(string playerName, int level, int enemiesKilled, string mode)
        {
            Table.Add(new HighScoreData { PlayerName = playerName, Level = level, EnemiesKilled = enemiesKilled, Mode = mode });
            Table.Sort((a, b) => a.Level != b.Level ? b.Level - a.Level : b.EnemiesKilled - a.EnemiesKilled);
            if (Table.Count > 10)
                Table.RemoveRange(10, Table.Count - 10);
        }

        internal static void Write(string file)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllLines(file, Table.Select(row => string.Join("\t", row.PlayerName, row.Level, row.EnemiesKilled, row.Mode)));
        }

        // A missing or unreadable save starts empty.
        internal static void Read(string file)
        {
            Table.Clear();
            try
            {
                foreach (string[] row in File.ReadAllLines(file).Select(line => line.Split('\t')))
                    SaveHighScore(row[0], int.Parse(row[1]), int.Parse(row[2]), row[3]);
            }
            catch (Exception)
            {
                Table.Clear();
            }
        }
    }

    public class LevelManager : GameComponent
    {
        public enum LMGameTheme { Easy, Expert, Killer }

        public static bool confirmExit;
        public static bool LockTriggerStateOnce;
        public static bool IsBacktoMenuCalled;
        public static DecisionState decisionState;

        public bool blockMenuUpdate;
        public bool isPauseingEnabled;
        public LevelManagerState levelManagerState = LevelManagerState.StartScreen;

        readonly List<Level> levels = new List<Level>();
        KeyboardState keys, previousKeys;

        public LevelManager(Game game) : base(game)
        {
            game.Components.Add(this);
        }

        public MenuSystem MenuSystem { get; private set; }
        public LMGameTheme GameThemeReturn { get; private set; }

        // The Xbox storage device is a folder of the user's data directory on this machine.
        static string SaveFile => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
            Environment.SpecialFolderOption.Create), "CanyonViaduct", "HighScores.txt");

        public void AddMenuSystem(ref Texture2D background) => MenuSystem = new MenuSystem(background);

        public void AddLevel(Level level) => levels.Add(level);

        public void AskForStorage() => decisionState = DecisionState.Yes;

        public void LoadProfile() => HighScores.Read(SaveFile);

        public void SaveHighScores() => HighScores.Write(SaveFile);

        public void BacktoMenuResetConditions()
        {
            foreach (Level level in levels)
            {
                level.Initialized = false;
                level[LevelStatesList.Menu].Visible = false;
            }
            Engine.IsPaused = false;
            Engine.StateOfGame = StateOfGame.MainMenu;
            levelManagerState = LevelManagerState.StartScreen;
            MenuSystem.ActiveScreen = MenuSystem.MenuScreens[0]; // the main menu, the first screen the game adds
        }

        bool Pressed(Keys key) => keys.IsKeyDown(key) && previousKeys.IsKeyUp(key);

        bool Pressed(Keys key, params Buttons[] buttons) =>
            Pressed(key) || (Engine.GamePadDevice != null && buttons.Any(Engine.GamePadDevice.WasButtonPressed));

        public override void Update(GameTime gameTime)
        {
            previousKeys = keys;
            keys = Keyboard.GetState();
            // the trigger state lives one frame, unless the game locked the one it set
            if (LockTriggerStateOnce)
                LockTriggerStateOnce = false;
            else
                Engine.TriggerState = TriggerStates.None;
            if (levelManagerState == LevelManagerState.TitleToStartMenu)
                BacktoMenuResetConditions();
            if (blockMenuUpdate || MenuSystem == null || !Game.IsActive)
                return;

            bool select = Pressed(Keys.Enter, Buttons.A, Buttons.Start);
            bool back = Pressed(Keys.Escape, Buttons.B, Buttons.Back);
            if (levelManagerState == LevelManagerState.InLevel)
            {
                if (Pressed(Keys.Escape, Buttons.Start) && isPauseingEnabled && Engine.StateOfGame == StateOfGame.Game && !Engine.IsGameInShopping)
                    Pause();
                return;
            }
            if (confirmExit)
            {
                if (select)
                {
                    confirmExit = false;
                    Engine.TriggerState = TriggerStates.GameExit;
                    Engine.StateOfGame = StateOfGame.Exit;
                }
                else if (back)
                    confirmExit = false;
                return;
            }

            MenuScreen screen = MenuSystem.ActiveScreen;
            if (Pressed(Keys.Down, Buttons.DPadDown))
                screen.MoveSelection(1);
            if (Pressed(Keys.Up, Buttons.DPadUp))
                screen.MoveSelection(-1);
            MenuItem item = screen.itemList.Count > 0 ? screen.itemList[screen.selectedItem] : null;
            if (item?.ComboItem != null)
            {
                if (Pressed(Keys.Right, Buttons.DPadRight))
                    Change(item, 1);
                if (Pressed(Keys.Left, Buttons.DPadLeft))
                    Change(item, -1);
            }

            if (select)
            {
                if (item == null)
                    Continue(screen);
                else if (item.isLocked || (item.lockTex != null && Guide.IsTrialMode))
                    MenuSystem.PlayEffect("beep_sound_1");
                else
                    Choose(screen, item);
            }
            else if (back)
            {
                if (screen == MenuSystem.PauseScreen)
                    Resume();
                else if (screen.PreviousScreen != null)
                    MenuSystem.ActiveScreen = screen.PreviousScreen;
                else
                {
                    Engine.TriggerState = TriggerStates.Exit;
                    confirmExit = true;
                }
            }
        }

        // A screen without items: the start screen answers the game's select, pages go on, other pages close.
        void Continue(MenuScreen screen)
        {
            if (screen == MenuSystem.StartScreen)
                Engine.TriggerState = keys.IsKeyDown(Keys.Enter) ? TriggerStates.Select : TriggerStates.A;
            if (screen.NextScreen != null)
                MenuSystem.ActiveScreen = screen.NextScreen;
            else if (screen.PreviousScreen != null)
                MenuSystem.ActiveScreen = screen.PreviousScreen;
        }

        void Choose(MenuScreen screen, MenuItem item)
        {
            MenuSystem.PlayEffect(MenuSystem.SelectionSound);
            switch (item.State)
            {
                case MenuState.PauseScreen:
                    Resume();
                    break;
                case MenuState.TitleScreen:
                    IsBacktoMenuCalled = true;
                    Engine.IsPaused = false;
                    Engine.StateOfGame = StateOfGame.MainMenu;
                    break;
                case MenuState.GameModeToggle:
                    GameThemeReturn = (LMGameTheme)screen.itemList.IndexOf(item);
                    StartLevel();
                    break;
                case MenuState.UnlockFullGame:
                    Guide.ShowMarketplace(Engine.GamePadDevice.PlayerIndex);
                    break;
                case MenuState.MusicToggle:
                case MenuState.EffectToggle:
                case MenuState.InvertY:
                    Change(item, 1);
                    break;
                default:
                    if (item.Target != null && item.Target != screen)
                    {
                        item.Target.PreviousScreen = screen;
                        MenuSystem.ActiveScreen = item.Target;
                    }
                    break;
            }
        }

        // Left/Right on a setting: the ON/OFF items go round, the volumes move by a tenth.
        void Change(MenuItem item, int step)
        {
            if (item.isLocked)
            {
                MenuSystem.PlayEffect("beep_sound_1");
                return;
            }
            MenuComboItem combo = item.ComboItem;
            if (item.State == MenuState.MusicVolume || item.State == MenuState.EffectVolume)
                combo.Value = MathHelper.Clamp(combo.Value + step * 0.1f, 0f, 1f);
            else
            {
                int count = combo.ComboItems.Count;
                combo.SelectedComboItem = combo.ComboItems[(combo.SelectedIndex + step + count) % count];
            }
            bool first = combo.SelectedIndex == 0;
            switch (item.State)
            {
                case MenuState.MusicToggle:
                    Microsoft.Xna.Framework.Media.MediaPlayer.IsMuted = !first;
                    break;
                case MenuState.MusicVolume:
                    Microsoft.Xna.Framework.Media.MediaPlayer.Volume = combo.Value;
                    break;
                case MenuState.EffectToggle:
                    Sound.EffectsOn = first;
                    break;
                case MenuState.EffectVolume:
                    Sound.EffectsVolume = combo.Value;
                    break;
                case MenuState.InvertY:
                    Engine.InvertY = !first;
                    break;
            }
        }

        void StartLevel()
        {
            levels[0].Initialized = true;
            levels[0][LevelStatesList.Menu].Visible = true;
            Engine.StateOfGame = StateOfGame.Game;
            levelManagerState = LevelManagerState.InLevel;
            MenuSystem.ActiveScreen = MenuSystem.MenuScreens[0]; // the main menu, the first screen the game adds
        }

        void Pause()
        {
            Engine.IsPaused = true;
            Engine.StateOfGame = StateOfGame.Paused;
            levelManagerState = LevelManagerState.StartScreen;
            MenuSystem.ActiveScreen = MenuSystem.PauseScreen;
        }

        void Resume()
        {
            Engine.IsPaused = false;
            Engine.StateOfGame = StateOfGame.Game;
            levelManagerState = LevelManagerState.InLevel;
        }

        // The exit confirmation, drawn by the game while confirmExit.
        public void Draw()
        {
            SpriteFont font = MenuSystem.MenuScreens[0].font;
            Rectangle box = new Rectangle(Engine.SafeArea.Center.X - 300, Engine.SafeArea.Center.Y - 60, 600, 120);
            Engine.SpriteBatch.Draw(MenuSystem.Blank, box, Color.Black * 0.8f);
            Engine.SpriteBatch.DrawString(font, "Exit the game?", new Vector2(box.X + 40, box.Y + 20), Color.White);
            Engine.SpriteBatch.DrawString(font, "Enter / A: Yes     Esc / B: No", new Vector2(box.X + 40, box.Y + 65), Color.White);
        }
    }
}
