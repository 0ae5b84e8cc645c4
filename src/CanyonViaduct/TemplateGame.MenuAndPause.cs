/*
 * Builds the game's menu screens and links them together, and handles pausing, gamepad selection
 * and the loss or return of the active gamepad. LoadMenu creates thirteen screens in a fixed
 * order. Every later MenuScreens[n] reference depends on that order. It then fills in items, combo
 * choices and screen links before waking the first active screen. SelectGamePadDevice sets
 * Engine.GamePadDevice from whichever of four pads shows input, and CheckPauseConditions watches
 * that device, pausing through BeginPause when it disconnects during play and resuming through
 * EndPause when the pause came from that loss. BeginPause and EndPause share the IsPaused and
 * pausedForGuide flags with the media player, while pausedForConnectionLost keeps a reconnect from
 * ending a pause that the player started.
 */
namespace CanyonViaduct
{
    #region Using Statements
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Media;
    using YEngine;
    #endregion
    #region Template Game
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class TemplateGame : Game
    {
        #region LoadMenu

        /// <summary>
        /// Add a menu system and top-level menu screens here.  
        /// Note that nested Menu Screen objects are automatically attached to ItemList as you create them.
        /// Note that vertical and horizontal off-screen rise values have been set.
        /// </summary>
        /// 
        private void LoadMenu()
        {
            // The menu system is created around the shared background texture before any screen is
            // added, because every call below goes through levelManager.MenuSystem. The same
            // texture is reused as the image of the pause, message and mode selection screens.
            levelManager.AddMenuSystem(ref backGroundTexture);
            // Main Menu
            levelManager.MenuSystem.AddMenuScreen(ref menuFont, "", true, true, "Select", Color.White, Mainmenu, false);
            // Story Screen
            levelManager.MenuSystem.AddMenuScreen(ref menuFont, "", true, true, "Select", Color.White, MainBack, false);
            // Options Screen
            levelManager.MenuSystem.AddMenuScreen(ref menuFont, "", true, true, "Continue", Color.White, Optionsmenu, false);
            // Credits Screen
            levelManager.MenuSystem.AddMenuScreen(ref menuFont, "", false, true, "Continue", Color.White, Engine.Content.Load<Texture2D>("Content/gc_menu_screens/gc_credits_v001"), true);

            // How to play Screen
            levelManager.MenuSystem.AddMenuScreen(ref menuFont, "", true, true, "Next", Color.White, howtoplay, true);
            // Control Setup Screen
            levelManager.MenuSystem.AddMenuScreen(ref menuFont, "", false, true, "Continue", Color.White, Engine.Content.Load<Texture2D>("Content/gc_menu_screens/gc_controller_screen_v001"), true);
            // Pause Screen
            levelManager.MenuSystem.AddMenuScreen(ref menuFont, "", true, false, "Continue", Color.White, backGroundTexture, false);
            // Settings Sub Menu
            levelManager.MenuSystem.AddMenuScreen(ref menuFont, "", false, true, "Continue", Color.White, Engine.Content.Load<Texture2D>("Content/gc_menu_screens/gc_settingsmenu_v001"), false);
            // Message Screen
            levelManager.MenuSystem.AddMenuScreen(ref menuFont, "", false, false, "", Color.White, backGroundTexture, false);
            // Cutscene Menu Screen
            levelManager.MenuSystem.AddMenuScreen(ref menuFont, "", false, true, "", Color.White, howtoplay, true);
            // HUD Screen
            levelManager.MenuSystem.AddMenuScreen(ref menuFont, "", false, false, "", Color.White, MainBack, true);
            // Game Mode Selection Screen
            levelManager.MenuSystem.AddMenuScreen(ref menuFont, "", true, true, "Select", Color.White, backGroundTexture, false);
            //Kudos Screen    
            levelManager.MenuSystem.AddMenuScreen(ref menuFont, "", false, true, "", Color.White, Engine.Content.Load<Texture2D>("Content/gc_menu_screens/gc_kudos_1"), false);


            // Blinking is set once on the whole menu system rather than on each screen.
            levelManager.MenuSystem.blinkingEnabled = true;
            

            
            // The bound 13 equals the number of AddMenuScreen calls above, so screens are reached
            // by indices 0 to 12: main 0, story 1, options 2, credits 3, how to play 4, controls
            // 5, pause 6, settings 7, message 8, cutscene 9, HUD 10, mode selection 11, kudos 12.
            // Adding or moving a screen shifts every index below and needs this bound raised.
            // Non-static pages get shared defaults here, which later per-screen lines override.
            for (int tmpIndex = 0; tmpIndex < 13; tmpIndex++)
            {
                if (!levelManager.MenuSystem.MenuScreens[tmpIndex].isStaticPage)
                {
                    levelManager.MenuSystem.MenuScreens[tmpIndex].BaseColor = Color.White;
                    levelManager.MenuSystem.MenuScreens[tmpIndex].SelectedColor = Color.White;
                    levelManager.MenuSystem.MenuScreens[tmpIndex].verticalOffsetValue = 40;
                    levelManager.MenuSystem.MenuScreens[tmpIndex].verticalPosition = 200;  // set here the height where you want to have the
                    // items we have to add extra buttons here and set them accordingly                    
                    levelManager.MenuSystem.MenuScreens[tmpIndex].horizontalPosition = 130.0f;//textposition
                    levelManager.MenuSystem.MenuScreens[tmpIndex].horiZontalOffsetValue = 1000;
                }



            }
            // This runs after the loop, so the value 500 replaces any 130 that the loop gave
            // screen 12. If this line moved above the loop, the loop would overwrite it.
            levelManager.MenuSystem.MenuScreens[12].horizontalPosition = 500;

            #region Story screen Configurations

            levelManager.MenuSystem.MenuScreens[4].BaseColor = Color.White;
            // Red replaces the white selected colour from the loop, so screen 4 highlights
            // differently from the other screens. Screen 4 is the one that the options menu's How
            // to Play entry opens.
            levelManager.MenuSystem.MenuScreens[4].SelectedColor = Color.Red;
            // Environment.NewLine splits the text into one row per fragment. This page describes
            // the goal of the game, and the mode rules sit on screen 9.
            levelManager.MenuSystem.MenuScreens[4].BodyText =
            "Canyon Viaduct is a grand adventure game where you" + Environment.NewLine +
            "play as the Chief of the Canyon Project whose tasks" + Environment.NewLine +
            "are to protect the civilians from zombies and build" + Environment.NewLine +
            "the Bridge across the canyon to take them to other rim." + Environment.NewLine +
            "Kill zombies, earn money to buy the Bridge Slabs. You" + Environment.NewLine +
            "also need to buy Bridge Towers to support every five" + Environment.NewLine + 
            "slabs. Zombies attack not only the civilians, but also" + Environment.NewLine +
            "the slabs and destroy the construction project.";
            // Screen 4 links forward to screen 9 and screen 9 links back to 4, so the two
            // body-text pages form a pair linked in both directions.
            levelManager.MenuSystem.MenuScreens[4].NextScreen = levelManager.MenuSystem.MenuScreens[9];//next menu screen set here
            levelManager.MenuSystem.MenuScreens[9].PreviousScreen = levelManager.MenuSystem.MenuScreens[4];
            #endregion
            #region How to Play


            levelManager.MenuSystem.MenuScreens[9].BaseColor = Color.White;
            // This selected colour has a zero alpha component, unlike the opaque white base
            // colour.
            levelManager.MenuSystem.MenuScreens[9].SelectedColor = new Color(170, 187, 255, 0);
            levelManager.MenuSystem.MenuScreens[9].BodyText =
            "The game features three amazing modes - Normal, Expert"   + Environment.NewLine +
            "and Killer. In the Normal mode, you help one stranded"    + Environment.NewLine +
            "civilian. The Expert mode has two stranded civilians."     + Environment.NewLine +
            "To help the second civilian the old bridge needs to be"   + Environment.NewLine +
            "repaired with Mini-Catwalks."+Environment.NewLine+
            "The Killer mode is for challenge seekers. Demands more" + Environment.NewLine +
            "focus and strategy to build the Bridge Slabs, Towers" + Environment.NewLine +
            "Mini-Catwalks and Long-Catwalks. Can you finish this" + Environment.NewLine +
            "dreaded project?";
            // Screen 10, which becomes both the active screen and the start screen at the end of
            // this method, is linked forward to the main menu at index 0.
            levelManager.MenuSystem.MenuScreens[10].NextScreen = levelManager.MenuSystem.MenuScreens[0];            
            
            #endregion

            #region Main Menu Configuration

            // AddMenuItem appends to itemList, so itemList[n] exists only after the nth call,
            // counting from zero. The texture and position lines below depend on that order. Play
            // Game opens the mode selection screen 11, not gameplay directly.
            levelManager.MenuSystem.MenuScreens[0].AddMenuItem("Play Game", levelManager.MenuSystem.MenuScreens[11]);
            levelManager.MenuSystem.MenuScreens[0].itemList[0].texture = Engine.Content.Load<Texture2D>("Content/buttons-2/gc_play_v001");
            // Buttons sit 150 pixels left of the safe area's horizontal centre, in rows at 175,
            // 250, 325 and 405. For example, with the centre at 640 the left edge falls at 490.
            levelManager.MenuSystem.MenuScreens[0].itemList[0].position = new Vector2(Engine.SafeArea.Center.X - 150, 175);
            levelManager.MenuSystem.MenuScreens[0].AddMenuItem("Options", levelManager.MenuSystem.MenuScreens[2]);
            levelManager.MenuSystem.MenuScreens[0].itemList[1].position = new Vector2(Engine.SafeArea.Center.X - 150, 250);
            levelManager.MenuSystem.MenuScreens[0].itemList[1].texture = Engine.Content.Load<Texture2D>("Content/buttons-2/gc_options_v001");
            levelManager.MenuSystem.MenuScreens[0].AddMenuItem("Credits", levelManager.MenuSystem.MenuScreens[3]);
            levelManager.MenuSystem.MenuScreens[0].itemList[2].texture = Engine.Content.Load<Texture2D>("Content/buttons-2/gc_credits_v001");
            levelManager.MenuSystem.MenuScreens[0].itemList[2].position = new Vector2(Engine.SafeArea.Center.X - 150, 325);
            // Hall of Fame leads to screen 12, the same screen later registered as
            // HighScoreScreen.
            levelManager.MenuSystem.MenuScreens[0].AddMenuItem("Hall of Fame", levelManager.MenuSystem.MenuScreens[12]);
            levelManager.MenuSystem.MenuScreens[0].itemList[3].texture = Engine.Content.Load<Texture2D>("Content/buttons-2/gc_kudos_v001");
            levelManager.MenuSystem.MenuScreens[0].itemList[3].position = new Vector2(Engine.SafeArea.Center.X - 150, 405);

            #endregion

            #region Options Sub Menu
            // The main menu and the pause menu both lead to screen 2. From either route, its
            // entries open screen 4 (how to play), screen 5 (controls) and screen 7 (settings), in
            // rows 100 pixels apart.
            levelManager.MenuSystem.MenuScreens[2].AddMenuItem("How to Play", levelManager.MenuSystem.MenuScreens[4]);
            levelManager.MenuSystem.MenuScreens[2].itemList[0].texture = Engine.Content.Load<Texture2D>("Content/buttons-2/gc_howtoplay_v001");
            levelManager.MenuSystem.MenuScreens[2].itemList[0].position = new Vector2(Engine.SafeArea.Center.X - 150, 200);
            levelManager.MenuSystem.MenuScreens[2].AddMenuItem("Controls", levelManager.MenuSystem.MenuScreens[5]);
            levelManager.MenuSystem.MenuScreens[2].itemList[1].texture = Engine.Content.Load<Texture2D>("Content/buttons-2/gc_controls_v001") ;
            levelManager.MenuSystem.MenuScreens[2].itemList[1].position = new Vector2(Engine.SafeArea.Center.X - 150, 300);
            levelManager.MenuSystem.MenuScreens[2].AddMenuItem("Settings", levelManager.MenuSystem.MenuScreens[7]);
            levelManager.MenuSystem.MenuScreens[2].itemList[2].texture = Engine.Content.Load<Texture2D>("Content/buttons-2/gc_settings_v001");
            levelManager.MenuSystem.MenuScreens[2].itemList[2].position = new Vector2(Engine.SafeArea.Center.X - 150, 400);
            #endregion

            #region Pause Menu Configurations

            // Resume has no target screen. It carries only the PauseScreen menu state and the
            // Paused game state, so leaving the pause menu depends on those values rather than on
            // a screen link.
            levelManager.MenuSystem.MenuScreens[6].AddMenuItem("Resume", null, MenuState.PauseScreen, StateOfGame.Paused);
            levelManager.MenuSystem.MenuScreens[6].itemList[0].texture = Engine.Content.Load<Texture2D>("Content/buttons-2/gc_resume_v001");
            levelManager.MenuSystem.MenuScreens[6].itemList[0].position = new Vector2(Engine.SafeArea.Center.X - 150, 200);
            // Options reuses screen 2, and in this method only the PauseOptionsScreen tag tells
            // this route apart from the main menu's Options entry.
            levelManager.MenuSystem.MenuScreens[6].AddMenuItem("Options", levelManager.MenuSystem.MenuScreens[2], MenuState.PauseOptionsScreen, StateOfGame.Paused);
            levelManager.MenuSystem.MenuScreens[6].itemList[1].texture = Engine.Content.Load<Texture2D>("Content/buttons-2/gc_options2_v001");
            levelManager.MenuSystem.MenuScreens[6].itemList[1].position = new Vector2(Engine.SafeArea.Center.X - 150, 280);
            // Back To Menu both links to the main menu and switches the game state to MainMenu.
            levelManager.MenuSystem.MenuScreens[6].AddMenuItem("Back To Menu", levelManager.MenuSystem.MenuScreens[0], MenuState.TitleScreen, StateOfGame.MainMenu);
            levelManager.MenuSystem.MenuScreens[6].itemList[2].texture = Engine.Content.Load<Texture2D>("Content/buttons-2/gc_backtomenu_v001");
            levelManager.MenuSystem.MenuScreens[6].itemList[2].position = new Vector2(Engine.SafeArea.Center.X - 150, 360);
            #endregion

            #region Settings Sub Menu
            // Every settings entry targets screen 7 itself, so choosing one keeps the player on
            // this page while its MenuState names the setting it changes. The rows run from 150 to
            // 510 in steps of 90.
            levelManager.MenuSystem.MenuScreens[7].AddMenuItem("BackGround Music", levelManager.MenuSystem.MenuScreens[7], MenuState.MusicToggle);
            levelManager.MenuSystem.MenuScreens[7].itemList[0].texture = Engine.Content.Load<Texture2D>("Content/buttons-2/gc_music_v001");
            levelManager.MenuSystem.MenuScreens[7].itemList[0].position = new Vector2(Engine.SafeArea.Center.X - 150, 150);
            levelManager.MenuSystem.MenuScreens[7].AddMenuItem("BackGround Volume", levelManager.MenuSystem.MenuScreens[7], MenuState.MusicVolume);
            levelManager.MenuSystem.MenuScreens[7].itemList[1].texture = Engine.Content.Load<Texture2D>("Content/buttons-2/gc_volume_v001");
            levelManager.MenuSystem.MenuScreens[7].itemList[1].position = new Vector2(Engine.SafeArea.Center.X - 150, 240);
            levelManager.MenuSystem.MenuScreens[7].AddMenuItem("AudioEffect Sound", levelManager.MenuSystem.MenuScreens[7], MenuState.EffectToggle);
            levelManager.MenuSystem.MenuScreens[7].itemList[2].texture = Engine.Content.Load<Texture2D>("Content/buttons-2/gc_fxsound_v001");
            levelManager.MenuSystem.MenuScreens[7].itemList[2].position = new Vector2(Engine.SafeArea.Center.X - 150, 330);
            levelManager.MenuSystem.MenuScreens[7].AddMenuItem("AudioEffect Volume", levelManager.MenuSystem.MenuScreens[7], MenuState.EffectVolume);
            levelManager.MenuSystem.MenuScreens[7].itemList[3].texture = Engine.Content.Load<Texture2D>("Content/buttons-2/gc_fxvolume_v001"); 
            levelManager.MenuSystem.MenuScreens[7].itemList[3].position = new Vector2(Engine.SafeArea.Center.X - 150, 420);

            // Invert Y is the fifth entry, so it is reached below as itemList[4].
            levelManager.MenuSystem.MenuScreens[7].AddMenuItem("Invert Y", levelManager.MenuSystem.MenuScreens[7], MenuState.InvertY);
            levelManager.MenuSystem.MenuScreens[7].itemList[4].texture = Engine.Content.Load<Texture2D>("Content/buttons-2/gc_invert_y_v001"); ;
            levelManager.MenuSystem.MenuScreens[7].itemList[4].position = new Vector2(Engine.SafeArea.Center.X - 150, 510);


            // AddComboItems must run before ComboItem is read. ComboItems[0] and ComboItems[1]
            // follow the order of the AddMenuItem calls, so ON comes first here.
            levelManager.MenuSystem.MenuScreens[7].itemList[0].AddComboItems();
            levelManager.MenuSystem.MenuScreens[7].itemList[0].ComboItem.AddMenuItem("ON", levelManager.MenuSystem.MenuScreens[7]);
            levelManager.MenuSystem.MenuScreens[7].itemList[0].ComboItem.AddMenuItem("OFF", levelManager.MenuSystem.MenuScreens[7]);
            levelManager.MenuSystem.MenuScreens[7].itemList[0].ComboItem.ComboItems[0].texture = Engine.Content.Load<Texture2D>("Content/buttons-2/gc_on_button_v001");
            levelManager.MenuSystem.MenuScreens[7].itemList[0].ComboItem.ComboItems[1].texture = Engine.Content.Load<Texture2D>("Content/buttons-2/gc_off_button_v001");

            // Every combo uses the same horizontal offset of 300. The vertical offset rises by 5
            // per item, from 70 here to 90 on the fifth item.
            levelManager.MenuSystem.MenuScreens[7].itemList[0].ComboItem.horizontalOffset = 300;
            levelManager.MenuSystem.MenuScreens[7].itemList[0].ComboItem.verticalOffset = 70;

            // The volume items get a single combo entry with its own texture, plus a backTexture
            // drawn behind it, instead of ON and OFF choices.
            levelManager.MenuSystem.MenuScreens[7].itemList[1].AddComboItems();
            levelManager.MenuSystem.MenuScreens[7].itemList[1].ComboItem.AddMenuItem("<||||>", levelManager.MenuSystem.MenuScreens[7]);
            levelManager.MenuSystem.MenuScreens[7].itemList[1].ComboItem.ComboItems[0].texture = Engine.Content.Load<Texture2D>("Content/buttons-2/gc_volume_button_v001"); ;
            levelManager.MenuSystem.MenuScreens[7].itemList[1].ComboItem.backTexture = Engine.Content.Load<Texture2D>("Content/buttons-2/gc_low_high_v001");

            levelManager.MenuSystem.MenuScreens[7].itemList[1].ComboItem.horizontalOffset = 300;
            levelManager.MenuSystem.MenuScreens[7].itemList[1].ComboItem.verticalOffset = 75;


            // The effect toggle mirrors the music toggle, with ON at index 0 and OFF at index 1.
            levelManager.MenuSystem.MenuScreens[7].itemList[2].AddComboItems();
            levelManager.MenuSystem.MenuScreens[7].itemList[2].ComboItem.AddMenuItem("ON", levelManager.MenuSystem.MenuScreens[7]);
            levelManager.MenuSystem.MenuScreens[7].itemList[2].ComboItem.AddMenuItem("OFF", levelManager.MenuSystem.MenuScreens[7]);
            levelManager.MenuSystem.MenuScreens[7].itemList[2].ComboItem.ComboItems[0].texture = Engine.Content.Load<Texture2D>("Content/buttons-2/gc_on_button_v001");
            levelManager.MenuSystem.MenuScreens[7].itemList[2].ComboItem.ComboItems[1].texture = Engine.Content.Load<Texture2D>("Content/buttons-2/gc_off_button_v001");


            levelManager.MenuSystem.MenuScreens[7].itemList[2].ComboItem.horizontalOffset = 300;
            levelManager.MenuSystem.MenuScreens[7].itemList[2].ComboItem.verticalOffset = 80;


            levelManager.MenuSystem.MenuScreens[7].itemList[3].AddComboItems();
            levelManager.MenuSystem.MenuScreens[7].itemList[3].ComboItem.AddMenuItem("<||||>", levelManager.MenuSystem.MenuScreens[7]);
            levelManager.MenuSystem.MenuScreens[7].itemList[3].ComboItem.ComboItems[0].texture = Engine.Content.Load<Texture2D>("Content/buttons-2/gc_volume_button_v001"); ;
            levelManager.MenuSystem.MenuScreens[7].itemList[3].ComboItem.backTexture = Engine.Content.Load<Texture2D>("Content/buttons-2/gc_low_high_v001");


            levelManager.MenuSystem.MenuScreens[7].itemList[3].ComboItem.horizontalOffset = 300;
            levelManager.MenuSystem.MenuScreens[7].itemList[3].ComboItem.verticalOffset = 85;



            // Invert Y lists OFF before ON, the reverse of the two sound toggles, so index 0 means
            // OFF here. Code that reads the chosen combo index cannot assume one order for every
            // toggle.
            levelManager.MenuSystem.MenuScreens[7].itemList[4].AddComboItems();
            levelManager.MenuSystem.MenuScreens[7].itemList[4].ComboItem.AddMenuItem("OFF", levelManager.MenuSystem.MenuScreens[7]);
            levelManager.MenuSystem.MenuScreens[7].itemList[4].ComboItem.AddMenuItem("ON", levelManager.MenuSystem.MenuScreens[7]);
            levelManager.MenuSystem.MenuScreens[7].itemList[4].ComboItem.ComboItems[0].texture = Engine.Content.Load<Texture2D>("Content/buttons-2/gc_off_button_v001"); ;
            levelManager.MenuSystem.MenuScreens[7].itemList[4].ComboItem.ComboItems[1].texture = Engine.Content.Load<Texture2D>("Content/buttons-2/gc_on_button_v001"); ;


            levelManager.MenuSystem.MenuScreens[7].itemList[4].ComboItem.horizontalOffset = 300;
            levelManager.MenuSystem.MenuScreens[7].itemList[4].ComboItem.verticalOffset = 90;


            #endregion

            #region Game Mode Selection Menu Configuration

            // All three modes share a null target, GameModeToggle and the Mode state. Only the
            // label and the position in itemList (0 Normal, 1 Expert, 2 Killer) set them apart.
            levelManager.MenuSystem.MenuScreens[11].AddMenuItem("Normal", null, MenuState.GameModeToggle, StateOfGame.Mode);
            levelManager.MenuSystem.MenuScreens[11].itemList[0].texture = Engine.Content.Load<Texture2D>("Content/buttons-2/normal_mode");
            levelManager.MenuSystem.MenuScreens[11].itemList[0].position = new Vector2(Engine.SafeArea.Center.X - 150, 175);
            levelManager.MenuSystem.MenuScreens[11].AddMenuItem("Expert", null, MenuState.GameModeToggle, StateOfGame.Mode);
            levelManager.MenuSystem.MenuScreens[11].itemList[1].texture = Engine.Content.Load<Texture2D>("Content/buttons-2/expert_mode");
            // Expert and Killer each get a lockTex, and Normal gets none.
            levelManager.MenuSystem.MenuScreens[11].itemList[1].lockTex = Engine.Content.Load<Texture2D>("Content/buttons-2/locked_expert_mode");
            levelManager.MenuSystem.MenuScreens[11].itemList[1].position = new Vector2(Engine.SafeArea.Center.X - 150, 250);
            levelManager.MenuSystem.MenuScreens[11].AddMenuItem("Killer", null, MenuState.GameModeToggle, StateOfGame.Mode);
            levelManager.MenuSystem.MenuScreens[11].itemList[2].texture = Engine.Content.Load<Texture2D>("Content/buttons-2/killer_mode");
            levelManager.MenuSystem.MenuScreens[11].itemList[2].lockTex = Engine.Content.Load<Texture2D>("Content/buttons-2/locked_killer_mode");
            levelManager.MenuSystem.MenuScreens[11].itemList[2].position = new Vector2(Engine.SafeArea.Center.X - 150, 325);
            #endregion


            // These assignments come after every screen is configured. ActiveScreen and
            // StartScreen are both screen 10, PauseScreen is 6, and HighScoreScreen is the kudos
            // screen 12.
            levelManager.MenuSystem.ActiveScreen = levelManager.MenuSystem.MenuScreens[10];//logic screen
            levelManager.MenuSystem.PauseScreen = levelManager.MenuSystem.MenuScreens[6];
            levelManager.MenuSystem.StartScreen = levelManager.MenuSystem.MenuScreens[10];
            levelManager.MenuSystem.HighScoreScreen = levelManager.MenuSystem.MenuScreens[12];
            // SelectionSound takes a sound name as a string, not a loaded sound.
            levelManager.MenuSystem.SelectionSound = "selection";
            // WakeUp is called last, on the screen just made active, once all its items and links
            // exist.
            levelManager.MenuSystem.ActiveScreen.WakeUp();
        }
        #endregion
        #region IsControllerActive
        /// <summary>
        /// Method to check whether any buttons are actually pressed on a joypad.
        /// </summary>
        /// <param name="gamePadState"></param>
        /// <returns></returns>
        bool IsControllerActive(GamePadState gamePadState)
        {
            // Check the Start, Back, A, B, X, Y, Dpad Up, Down, Left, Right, Thumbstick Left Click and Right Click, Right and Left Shoulder buttons
            bool val =  ((gamePadState.IsConnected && 
                        gamePadState.Buttons.A == ButtonState.Pressed) || 
                        gamePadState.Buttons.B == ButtonState.Pressed || 
                        gamePadState.Buttons.X == ButtonState.Pressed ||
                        gamePadState.Buttons.Y == ButtonState.Pressed || 
                        gamePadState.Buttons.Start == ButtonState.Pressed ||
                        gamePadState.Buttons.Back == ButtonState.Pressed ||
                        gamePadState.DPad.Down == ButtonState.Pressed ||
                        gamePadState.DPad.Up == ButtonState.Pressed ||
                        gamePadState.DPad.Left == ButtonState.Pressed ||
                        gamePadState.DPad.Right == ButtonState.Pressed ||
                        gamePadState.ThumbSticks.Left != Vector2.Zero ||
                        gamePadState.ThumbSticks.Right != Vector2.Zero ||
                        gamePadState.Triggers.Left > 0 ||
                        gamePadState.Triggers.Right > 0 ||
                        gamePadState.Buttons.RightShoulder == ButtonState.Pressed ||
                        gamePadState.Buttons.LeftShoulder == ButtonState.Pressed ||
                        gamePadState.Buttons.RightStick == ButtonState.Pressed ||
                        gamePadState.Buttons.LeftStick == ButtonState.Pressed
                        );

            // val is an OR across the button, D-pad, stick and trigger readings. Any one pressed
            // button, any thumbstick not at exactly zero, or any trigger above zero makes it true.
            // For example, a left trigger at 0.1 with nothing else held returns true.
            return val;
        }
        #endregion
        #region CheckPauseConditions

        /// <summary>
        /// We need to abut the game when the guide is up.
        /// </summary>
        public void CheckPauseConditions()
        {
            // The chosen device is refreshed while the game is paused as well. The null check
            // covers the case where no device has been assigned.
            if (Engine.IsPaused && Engine.GamePadDevice != null)
            {
                Engine.GamePadDevice.Update();
            }
            // Connection is checked only while the game state is Game, so losing a pad on a menu
            // never triggers the automatic pause.
            if (Engine.StateOfGame == StateOfGame.Game)
            {
                CheckControllerConnected();
            }
            
          
        }
        #endregion
        #region CheckControllerConnected
        /// <summary>
        /// Detects a problem with the game controller, and hanldes it. 
        /// We need to manage this and pause the game if the controller is lost.
        /// </summary>
        private void CheckControllerConnected()
        {

            // If no device is assigned, this branch is skipped. While the device stays
            // disconnected, this branch runs again on each call and re-pauses the media player.
            if (Engine.GamePadDevice != null && !Engine.GamePadDevice.IsConnected)
            {                
                // Passing false marks the pause as not started by the user, which sets
                // pausedForGuide.
                BeginPause(false);
                // This flag records that the pause came from the lost connection, so the else
                // branch ends only this kind of pause.
                pausedForConnectionLost = true;
            }
            else if (Engine.IsPaused && pausedForConnectionLost)
            {
                // This is reached when the device is connected again, or no device is assigned,
                // while a connection-loss pause is active. A pause the player started leaves the
                // flag false and is not ended here.
                EndPause();
                pausedForConnectionLost = false;
            }
        }
        #endregion
        #region BeginPause
        /// <summary>
        /// When pausing - stop the music
        /// </summary>
        /// <param name="UserInitiated"></param>
        public void BeginPause(Boolean UserInitiated)
        {
            // MediaPlayer.Pause stops the background music at its current position, so EndPause
            // can resume it from there.
            MediaPlayer.Pause();
            Engine.IsPaused = true;
            // pausedForGuide is the inverse of UserInitiated. A connection-loss call passing false
            // sets it to true, and a call passing true sets it to false.
            pausedForGuide = !UserInitiated;
        }
        #endregion
        #region EndPause
        /// <summary>
        /// When resuming the game continue playing the music from its position.
        /// </summary>
        public void EndPause()
        {
            // Music resumes before the flags clear. EndPause clears pausedForGuide whichever kind
            // of pause it ends.
            MediaPlayer.Resume();
            pausedForGuide = false;
            Engine.IsPaused = false;
        }
        #endregion
       
        #region SelectGamePadDevice
        /// <summary>
        /// +This method helps us to determine which gamepad device is being used.
        /// </summary>
        private void SelectGamePadDevice()
        {
            // When the engine has locked the device, the current choice is kept and no pads are
            // polled.
            if (!Engine.LockGamePaddevice)
            {
                // Player indices 0 to 3 are all polled with no early exit, so if several pads show
                // input in the same call, the highest index wins. For example, with pads 1 and 3
                // both active, gamePadDevice2 is chosen and then replaced by gamePadDevice4.
                for (int index = 0; index < 4; index++)
                {
                    // gamePadState is a field, so after the loop it holds the reading for index 3,
                    // not for the chosen pad.
                    gamePadState = GamePad.GetState((PlayerIndex)index);

                    // Guitar and alternate guitar controllers are skipped even when they show
                    // input, so they never become the game's device.
                    if (IsControllerActive(gamePadState) &&
                        GamePad.GetCapabilities((PlayerIndex)index).GamePadType !=
                        GamePadType.Guitar &&
                        GamePad.GetCapabilities((PlayerIndex)index).GamePadType !=
                        GamePadType.AlternateGuitar)
                    {
                        // The switch maps the loop index onto the four prepared device objects. A
                        // pad with no input leaves the previous assignment unchanged.
                        switch (index)
                        {
                            case 0:
                                Engine.GamePadDevice = gamePadDevice1;
                                break;
                            case 1:
                                Engine.GamePadDevice = gamePadDevice2;
                                break;
                            case 2:
                                Engine.GamePadDevice = gamePadDevice3;
                                break;
                            case 3:
                                Engine.GamePadDevice = gamePadDevice4;
                                break;
                        }
                    }
                }
            }
        }
        #endregion

       
        #region PromptCallback
        /// <summary>
        /// End game dialog gamepad selection.
        /// </summary>
        /// <param name="result"></param>
        private void promptCallBack(IAsyncResult result)
        {
            // EndShowMessageBox completes the Guide message box call that this callback was passed
            // to. choice holds the pressed button's index, or null if the box was dismissed. The
            // reset steps after it run the same way whatever the result is.
            int? choice = Guide.EndShowMessageBox(result);

            levelManager.BacktoMenuResetConditions();

            level1.LevelThresholdReached = true;

            // gameState is set to None before BackToMenuReset is called, so that method runs with
            // the play state already cleared.
            gameState = GamePlayState.None;
            BackToMenuReset();
        }
        #endregion

        #region ResumeSound Vibration
        private void ResumeSound_Vibration()
        {
            // Music and game sounds are resumed only when the media player reports Paused. A call
            // made while music is already playing leaves both untouched.
            if (MediaPlayer.State == MediaState.Paused)
            {
                MediaPlayer.Resume();

                gameAudio.ResumeSound();
            }
            // Vibration is checked separately from the music. It resumes only while the menu state
            // of level1 is visible and the device reports its vibration as paused.
            if (level1[LevelStatesList.Menu].Visible && Engine.GamePadDevice.vibrationPaused == true)
                Engine.GamePadDevice.ResumeVibration();
            
        }
        #endregion


    }

    #endregion

}
