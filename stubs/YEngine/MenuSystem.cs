// Stand-in for YEngine (see Engine.cs): the menu system, its screens, items and combo (setting) items, drawn with
// the screen's font; LevelManager moves through them.
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace YEngine
{
    public enum MenuState
    {
        None, PauseScreen, PauseOptionsScreen, TitleScreen, MusicToggle, MusicVolume, EffectToggle, EffectVolume,
        InvertY, GameModeToggle, UnlockFullGame
    }

    // Items of the settings screen: Brightness and Contrast stand on its two volume items.
    public enum OptionItemsList { Brightness = 1, Contrast = 3, InvertAxis = 4 }

    public enum WindowState { Hidden, Visible }

    public class MenuSystem
    {
        MenuScreen activeScreen;

        public MenuSystem(Texture2D background)
        {
            Blank = new Texture2D(Engine.GraphicsDevice, 1, 1);
            Blank.SetData(new[] { Color.White });
        }

        public Texture2D Blank { get; }
        public List<MenuScreen> MenuScreens { get; } = new List<MenuScreen>();
        public MenuScreen PauseScreen { get; set; }
        public MenuScreen StartScreen { get; set; }
        public MenuScreen HighScoreScreen { get; set; }
        public string SelectionSound { get; set; }
        public string PlayerName { get; set; } = "Player";
        public bool blinkingEnabled;

        public MenuScreen ActiveScreen
        {
            get => activeScreen;
            set
            {
                if (activeScreen != null)
                    activeScreen.windowState = WindowState.Hidden;
                activeScreen = value;
                activeScreen?.WakeUp();
            }
        }

        public MenuItem InvertYItem => MenuScreens.SelectMany(screen => screen.itemList).FirstOrDefault(item => item.State == MenuState.InvertY);

        public void AddMenuScreen(ref SpriteFont font, string title, bool isMenu, bool showBackButton, string selectText,
            Color color, Texture2D background, bool isStaticPage) =>
            MenuScreens.Add(new MenuScreen(this, font, title, showBackButton, selectText, color, background, isStaticPage));

        public void PlayEffect(string name)
        {
            if (Sound.EffectsOn && name != null)
                Engine.Content.Load<SoundEffect>("Content/Audio/" + name).Play(Sound.EffectsVolume, 0, 0);
        }

        public void Draw() => ActiveScreen?.Draw();
    }

    public class MenuScreen
    {
        readonly MenuSystem menuSystem;
        readonly string title, selectText;
        readonly bool showBackButton;
        readonly Color color;
        readonly Texture2D background;

        public SpriteFont font;
        public bool isStaticPage;
        public int verticalOffsetValue;
        public int verticalPosition;
        public float horizontalPosition;
        public int horiZontalOffsetValue;
        public List<MenuItem> itemList = new List<MenuItem>();
        public int selectedItem;
        public WindowState windowState;

        public MenuScreen(MenuSystem menuSystem, SpriteFont font, string title, bool showBackButton, string selectText,
            Color color, Texture2D background, bool isStaticPage)
        {
            this.menuSystem = menuSystem;
            this.font = font;
            this.title = title;
            this.showBackButton = showBackButton;
            this.selectText = selectText;
            this.color = color;
            this.background = background;
            this.isStaticPage = isStaticPage;
        }

        public Color BaseColor { get; set; } = Color.White;
        public Color SelectedColor { get; set; } = Color.White;
        public string BodyText { get; set; }
        public MenuScreen NextScreen { get; set; }
        public MenuScreen PreviousScreen { get; set; }

        public void AddMenuItem(string text, MenuScreen target) => AddMenuItem(text, target, MenuState.None);

        public void AddMenuItem(string text, MenuScreen target, MenuState state) => AddMenuItem(text, target, state, StateOfGame.MainMenu);

        public void AddMenuItem(string text, MenuScreen target, MenuState state, StateOfGame gameState) =>
            itemList.Add(new MenuItem(text, target, state));

        public void WakeUp()
        {
            windowState = WindowState.Visible;
            selectedItem = 0;
        }

        public void MoveSelection(int step)
        {
            if (itemList.Count > 0)
                selectedItem = (selectedItem + step + itemList.Count) % itemList.Count;
        }

        public void Draw()
        {
            SpriteBatch batch = Engine.SpriteBatch;
            Rectangle safe = Engine.SafeArea;
            batch.Draw(background, Engine.GraphicsDevice.Viewport.Bounds, color);
            batch.DrawString(font, title, new Vector2(safe.Left + 50, safe.Top + 30), BaseColor);
            if (BodyText != null)
                batch.DrawString(font, BodyText, new Vector2(safe.Left + 50, safe.Top + 80), BaseColor);
            bool blinkOff = menuSystem.blinkingEnabled && (int)(Engine.GameTime.TotalGameTime.TotalSeconds * 3) % 3 == 0;
            for (int i = 0; i < itemList.Count; i++)
            {
                MenuItem item = itemList[i];
                bool locked = item.lockTex != null && Guide.IsTrialMode;
                Vector2 position = item.position != Vector2.Zero ? item.position
                    : new Vector2(horizontalPosition, verticalPosition + i * verticalOffsetValue);
                Texture2D texture = locked ? item.lockTex : item.texture;
                if (texture != null)
                    batch.Draw(texture, position, Color.White);
                string marker = i == selectedItem && !blinkOff ? "> " : "   ";
                batch.DrawString(font, marker + item.Text + (locked ? " (locked)" : ""), position,
                    i == selectedItem ? (SelectedColor == BaseColor ? Color.Yellow : SelectedColor) : BaseColor);
                if (item.ComboItem != null)
                    item.ComboItem.Draw(font, position + new Vector2(item.ComboItem.horizontalOffset, 0), item.State);
            }
            if (this == menuSystem.HighScoreScreen)
            {
                float y = safe.Top + 150;
                batch.DrawString(font, "HALL OF FAME", new Vector2(horizontalPosition, y - 50), Color.Yellow);
                foreach (HighScoreData row in HighScores.Table)
                {
                    batch.DrawString(font, row.PlayerName + "   Level " + row.Level + "   Kills " + row.EnemiesKilled + "   " + row.Mode,
                        new Vector2(horizontalPosition, y), BaseColor);
                    y += 35;
                }
            }
            if (this == menuSystem.StartScreen)
                batch.DrawString(font, "CANYON VIADUCT     Press ENTER / START", new Vector2(safe.Center.X - 250, safe.Center.Y), Color.White);
            string hints = (selectText != "" ? "Enter: " + selectText + "   " : "") + (showBackButton ? "Esc: Back" : "");
            batch.DrawString(font, hints, new Vector2(safe.Left + 50, safe.Bottom - 80), BaseColor);
        }
    }

    public class MenuItem
    {
        public Texture2D texture;
        public Texture2D lockTex;
        public Vector2 position;
        public bool isLocked;

        public MenuItem(string text, MenuScreen target, MenuState state)
        {
            Text = text;
            Target = target;
            State = state;
        }

        public string Text { get; }
        public MenuScreen Target { get; }
        public MenuState State { get; }
        public MenuComboItem ComboItem { get; private set; }

        public void AddComboItems() => ComboItem = new MenuComboItem();
    }

    // The choices of a setting (ON/OFF), or the level of a volume setting.
    public class MenuComboItem
    {
        MenuItem selected;

        public Texture2D backTexture;
        public int horizontalOffset;
        public int verticalOffset;

        public List<MenuItem> ComboItems { get; } = new List<MenuItem>();
        public float Value { get; set; } = 1f;

        public MenuItem SelectedComboItem
        {
            get => selected ?? ComboItems.FirstOrDefault();
            set => selected = value;
        }

        public int SelectedIndex => ComboItems.IndexOf(SelectedComboItem);

        public void AddMenuItem(string text, MenuScreen target) => ComboItems.Add(new MenuItem(text, target, MenuState.None));

        internal void Draw(SpriteFont font, Vector2 position, MenuState state)
        {
            if (backTexture != null)
                Engine.SpriteBatch.Draw(backTexture, position, Color.White);
            string text = state == MenuState.MusicVolume || state == MenuState.EffectVolume
                ? "< " + (int)System.Math.Round(Value * 100) + "% >" : "< " + SelectedComboItem?.Text + " >";
            Engine.SpriteBatch.DrawString(font, text, position, Color.White);
        }
    }
}
