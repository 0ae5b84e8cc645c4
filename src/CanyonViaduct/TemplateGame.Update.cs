/*
 * Runs the per-frame game logic for the bridge-defence game as a state machine over gameState.
 * Update drives each frame: it updates the Sunburn scene, handles exit, trial-mode menu changes
 * and pause, then calls CheckMenuState and CheckGameStates. CheckGameStates moves from the splash
 * and logo video to the start screen, then to profile storage, menu, asset loading, intro, play,
 * level end, shopping and the final screen. The states share SceneEnv, Player and Engine statics:
 * level start values are saved in GotoNextLevel and restored on LevelEndScreen after a failed
 * level. Background music and vibration are resumed or paused at the end of each active or
 * inactive frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using SynapseGaming.LightingSystem.Cameras;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Editing;
using SynapseGaming.LightingSystem.Input;
using SynapseGaming.LightingSystem.Lights;
using SynapseGaming.LightingSystem.Physics;
using SynapseGaming.LightingSystem.Rendering;
using YEngine;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace CanyonViaduct
{
    public partial class TemplateGame : Game
    {
        /// <summary>
        /// Advances gameState by at most one transition per call for most states, reading triggers
        /// and flags set by LevelManager, SceneEnv and Engine. It is skipped entirely while
        /// Engine.StateOfGame is Exit, but the music, back-to-menu and resume steps after the
        /// switch still run in that case.
        /// </summary>
        private void CheckGameStates()
        {
            if (Engine.StateOfGame != StateOfGame.Exit)
            {
                switch (gameState)
                {
                    // While the Sunburn splash component is showing, menu updates stay blocked;
                    // they are unblocked only when the logo video finishes in FlashScreen.
                    case GamePlayState.SunburnScreen:
                        levelManager.blockMenuUpdate = true;
                        // The logo video starts in the same frame the state changes, so
                        // FlashScreen's timer and the video begin together.
                        if (SplashScreenGameComponent.DisplayComplete)
                        {
                            gameState = GamePlayState.FlashScreen;
                            // play video
                            videoPlayer.Play(myLogoVideo);
                        }
                        break;
                    case GamePlayState.FlashScreen:
                        // Once CheckTimeCounter(12) passes, the video is stopped and looping is
                        // turned off so it cannot restart; the flag below then carries the state
                        // on in this same frame.
                        if (checkFlashScreenTime.CheckTimeCounter(12)) 
                        {
                            flashScreenDisplayed = true;
                            videoPlayer.IsLooped = false;
                            videoPlayer.Stop();
                        }
                        if (flashScreenDisplayed)
                        {
                            gameState = GamePlayState.StartScreen;
                            levelManager.blockMenuUpdate = false;
                        }
                        break;
                    case GamePlayState.StartScreen:
                        
                        // Select or A leaves the start screen only while no exit confirmation is
                        // open, and the gamepad device is locked so later input stays tied to the
                        // pad that pressed it.
                        if ((Engine.TriggerState == TriggerStates.Select || Engine.TriggerState == TriggerStates.A) && !LevelManager.confirmExit)
                        {
                            Engine.LockGamePaddevice = true;
                            gameState = GamePlayState.CheckProfileStorage;
                        }
                        // An Exit trigger on the start screen is turned into Pause, and
                        // LockTriggerStateOnce is set so the replaced trigger is held for one
                        // pass.
                        if (Engine.TriggerState == TriggerStates.Exit)
                        {
                            LevelManager.LockTriggerStateOnce = true;
                            Engine.TriggerState = TriggerStates.Pause;
                        }

                        break;
                    case GamePlayState.CheckProfileStorage:
                        // AskForStorage is called every frame while in this state; the state
                        // changes only once LevelManager reports a Yes decision.
                        levelManager.AskForStorage();
                        
                        if (LevelManager.decisionState == DecisionState.Yes)
                        {
                            gameState = GamePlayState.Menu;
                            {
                                // Profile values are read from the signed-in gamer at the locked
                                // pad's PlayerIndex; with no one signed in at that index the name
                                // and invert setting are left as they are, but LoadProfile below
                                // still runs.
                                if(Gamer.SignedInGamers[Engine.GamePadDevice.PlayerIndex] != null)
                                {
                                    levelManager.MenuSystem.PlayerName = Gamer.SignedInGamers[Engine.GamePadDevice.PlayerIndex].Gamertag;
                               

                                    // Invert-Y is copied only when the profile default is true, so
                                    // a profile default of false never clears an earlier
                                    // Engine.InvertY of true.
                                    if (Gamer.SignedInGamers[Engine.GamePadDevice.PlayerIndex].GameDefaults.InvertYAxis)
                                    {
                                        Engine.InvertY = Gamer.SignedInGamers[Engine.GamePadDevice.PlayerIndex].GameDefaults.InvertYAxis;
                                        if (levelManager.MenuSystem.InvertYItem != null)
                                        {
                                            // Convert.ToInt32 maps the bool to a combo index:
                                            // InvertY true gives 1, false gives 0, so here it
                                            // always selects entry 1.
                                            levelManager.MenuSystem.InvertYItem.ComboItem.SelectedComboItem = levelManager.MenuSystem.InvertYItem.ComboItem.ComboItems[Convert.ToInt32(Engine.InvertY)];
                                        }
                                        else
                                        {
                                            // When the cached InvertYItem is null, the same
                                            // setting is reached through the Preferences screen's
                                            // InvertAxis item; this branch is inside the
                                            // InvertYAxis test, so it also selects entry 1.
                                            if (Gamer.SignedInGamers[Engine.GamePadDevice.PlayerIndex].GameDefaults.InvertYAxis)
                                            {
                                                levelManager.MenuSystem.MenuScreens[(int)Index.Preferences].itemList[(int)OptionItemsList.InvertAxis].ComboItem.SelectedComboItem = levelManager.MenuSystem.MenuScreens[(int)Index.Preferences].itemList[(int)OptionItemsList.InvertAxis].ComboItem.ComboItems[1];
                                            }
                                            else
                                            {
                                                levelManager.MenuSystem.MenuScreens[(int)Index.Preferences].itemList[(int)OptionItemsList.InvertAxis].ComboItem.SelectedComboItem = levelManager.MenuSystem.MenuScreens[(int)Index.Preferences].itemList[(int)OptionItemsList.InvertAxis].ComboItem.ComboItems[0];
                                            }
                                        }
                                    }
                                }
                            }
                            levelManager.LoadProfile();
                            
                        }
                        break;
                    case GamePlayState.Menu:
                        // level1.Initialized is set by CheckMenuState when A or Enter is pressed
                        // on the main menu; loading starts only when that flag is set and the Menu
                        // level state is visible.
                        if (level1.Initialized && level1[LevelStatesList.Menu].Visible)
                        {

                            // Starts at most one loading thread: the null check prevents a second
                            // thread while one runs, and loaded prevents reloading after the
                            // assets are in.
                            if (loadingContentThread == null && !loaded)
                            {
                                threadFlag = true;
                                // The worker runs InitializeAssets off the game thread; threadFlag
                                // stays true for the whole load, and Update skips Engine.Update
                                // while it is set.
                                loadingContentThread = new Thread(delegate()
                                {

                                    // The handler subscribes to Exiting from the worker and aborts
                                    // the thread only if loadingContentThread is still non-null,
                                    // which means the load has not reached its end.
                                    Exiting += delegate(object e, ExitingEventArgs ar)
                                    {
                                        if (loadingContentThread != null)
                                        {
                                            loadingContentThread.Abort();
                                        }
                                    };

                                    InitializeAssets();

                                    // Clearing threadFlag lets Engine.Update run again; nulling
                                    // the field marks the load as finished for the Exiting handler
                                    // and the null check above.
                                    threadFlag = false;
                                    loadingContentThread = null;

                                });
                                threadMessage = "Loading ....";

                                loadingContentThread.Start();
                            }
                            // Nothing here sets loaded; this block only waits for it and then sets
                            // the theme and starts the level.
                            if (loaded)
                            {
                                // Maps the menu's difficulty choice to the scene theme; if
                                // GameThemeReturn matches none of the three, the previous
                                // SceneEnv.gameTheme is kept.
                                if (levelManager.GameThemeReturn == LevelManager.LMGameTheme.Easy)
                                    SceneEnv.gameTheme = GameTheme.Easy;
                                else if (levelManager.GameThemeReturn == LevelManager.LMGameTheme.Expert)
                                    SceneEnv.gameTheme = GameTheme.Expert;
                                else if (levelManager.GameThemeReturn == LevelManager.LMGameTheme.Killer)
                                    SceneEnv.gameTheme = GameTheme.Killer;

                                // The count of shopping screens grows with difficulty, e.g. Expert
                                // gives 6 and Killer gives 7.
                                if (SceneEnv.gameTheme == GameTheme.Easy)
                                {
                                    SceneEnv.NoShoppingScreensPresent = 5;
                                }
                                else if (SceneEnv.gameTheme == GameTheme.Expert)
                                {
                                    SceneEnv.NoShoppingScreensPresent = 6;
                                }
                                else if (SceneEnv.gameTheme == GameTheme.Killer)
                                {
                                    SceneEnv.NoShoppingScreensPresent = 7;
                                }

                                UpdateTargetPositions();

                                SetParametersForAvatarDraw();

                                // Clearing Initialized stops this block from running again on the
                                // next frame, since loaded stays true.
                                level1.Initialized = false;

                                gameState = GamePlayState.IntroScreen;
                            }
                        }
                        break;
                    case GamePlayState.StartTransition:

                        StartTransitionConditions();

                        break;
                    case GamePlayState.ScriptScreen:
                        // The keyboard test uses IsKeyDown, so a held A key passes on every frame
                        // it is down.
                        if (keyboardDevice.IsKeyDown(Keys.A) || Engine.GamePadDevice.WasButtonPressed(Buttons.A))
                        {
                            gameState = GamePlayState.Run;
                        }
                        break;
                    // The keyboard uses X here while the pad uses A to leave the intro.
                    case GamePlayState.IntroScreen:
                        if (keyboardDevice.IsKeyDown(Keys.X) || Engine.GamePadDevice.WasButtonPressed(Buttons.A))
                        {
                            gameState = GamePlayState.StartTransition;
                        }
                        break;
                    case GamePlayState.Run:

                        // Sets avatar visibility for the theme once; the method returns at once
                        // after its first run until verifyAvatarsToDrawOrNot is cleared again.
                        MakeAvatarsPresentAccordingToGameTheme();
                        // The bridge collapse may begin once enough enemy shots are counted or any
                        // avatar has died; the collapse itself is handled in SceneEnv.
                        if (SceneEnv.NoofEnemyshots >= SceneEnv.enemiesTobeKilled || SceneEnv.IsAnyAvatarDied)
                        {
                            SceneEnv.IsLevelBridgeCollapseCanStart = true;
                        }
                        // A level fails only after a death and a completed collapse, so a collapse
                        // alone moves nothing on here.
                        if (SceneEnv.IsAnyAvatarDied && SceneEnv.IsLevelBridgeCollapseHappened)
                        {
                            SceneEnv.IsLevelFailHappened = true;
                            SceneEnv.LevelEndFailMessage = "            Try Again?";
                            gameState = GamePlayState.LevelEndScreen;
                        }
                        CheckLevelOrGameOverOrnot();
                        // Running out of all ammo fails the level only after AmmoOverCT's
                        // CheckTimeCounter(3) passes, giving a delay before the end screen.
                        if(SceneEnv.AllWeaponsAmmoDone)
                        {
                            if(SceneEnv.AmmoOverCT.CheckTimeCounter(3))
                            {
                                SceneEnv.IsLevelFailHappened = true;
                                SceneEnv.LevelEndFailMessage = "        Try Again?";
                                gameState = GamePlayState.LevelEndScreen;
                            }
                        }

                        // Enemies, the scene and the player are still updated in the frame that
                        // switches to LevelEndScreen, because the state change does not leave the
                        // case early.
                        for (int i = 0; i < SceneEnv.lstEnemies.Count; ++i)
                        {
                            SceneEnv.lstEnemies[i].Update();
                            
                        }

                        SceneEnv.Update();

                        player.Update();

                         
                        break;
                    case GamePlayState.Shoppingscreen:

                        // Skywalk and avatar health are recalculated every frame before Shopping
                        // runs, so the shop works from current values.
                        SceneEnv.CalculateSkyWalkHealth();
                        SceneEnv.CalculateAvatarsHealth();
                        Shopping();
                        break;
                    case GamePlayState.LevelEndTransition:

                        EndTransitionConditions();
                        
                        break;
                    case GamePlayState.LevelRestart:
                        // GotoCurrentLevelConditions runs on every frame in this state until A is
                        // released.
                        GotoCurrentLevelConditions();
                        if (Engine.GamePadDevice.WasButtonReleased(Buttons.A))
                        {
                            gameState = GamePlayState.StartTransition;
                           
                        }
                        break;
                    case GamePlayState.GotoNextLevel:
                        // Waits for chkLeveldone's CheckTimeCounter(2) before changing level, then
                        // picks the next level after a success or repeats the current one after a
                        // failure.
                        if(chkLeveldone.CheckTimeCounter(2))
                        {
                            if (!SceneEnv.IsLevelFailHappened)
                                GotoNextLevelConditions();
                            else
                                GotoCurrentLevelConditions();
                            // Saves the values a failed retry will restore on LevelEndScreen.
                            // Weapon 0 must exist, because Count <= 1 also covers an empty list
                            // and index 0 is read in both branches.
                            if(Player.lstAvailableWeapons.Count <= 1)
                            {
                                SceneEnv.LevelStartingAmmo0 =Player.lstAvailableWeapons[0].totalbullets;
                            }
                            else
                            {
                                SceneEnv.LevelStartingAmmo0 = Player.lstAvailableWeapons[0].totalbullets;
                                // Weapon 1's ammo is saved only when it has been bought; otherwise
                                // LevelStartingAmmo1 keeps its older value.
                                SceneEnv.LevelStartingW1Purchased = Player.lstAvailableWeapons[1].IsBought;
                                if(Player.lstAvailableWeapons[1].IsBought)
                                {
                                    SceneEnv.LevelStartingAmmo1 = Player.lstAvailableWeapons[1].totalbullets;
                                }
                            }
                            // Money and the three avatars' health are saved as well, so a failed
                            // level restarts with what the player had when it began.
                            SceneEnv.LevelStartingScore = Player.MoneyLeft;
                            SceneEnv.LevelStartingHealth0 = SceneEnv.avatarHealth;
                            SceneEnv.LevelStartingHealth1 = SceneEnv.avatarOneHealth;
                            SceneEnv.LevelStartingHealth2 = SceneEnv.avatarTwoHealth;
                            UpdateTargetPositions();
                            // The failure flag is cleared only after the branch above has used it
                            // to choose the level.
                            SceneEnv.IsLevelFailHappened = false;
                            gameState = GamePlayState.StartTransition;
                        }
                        break;
                    case GamePlayState.LevelEndScreen:
                        // Restoring runs on every frame in this state while the failure flag is
                        // set, until A or X changes the state.
                        if(SceneEnv.IsLevelFailHappened)
                        {
                            // Past the first level, the values saved in GotoNextLevel are
                            // restored; on level 0 the player is reset to defaults instead.
                            if(SceneEnv.currentLevel > 0)
                            {
                                SceneEnv.RestoreAvatarsPreviousLevelHealth();
                                if (Player.lstAvailableWeapons.Count <= 1)
                                {
                                    if(SceneEnv.currentLevel > 0)
                                    {
                                        Player.lstAvailableWeapons[0].totalbullets = SceneEnv.LevelStartingAmmo0;
                                    }
                                    else
                                        Player.lstAvailableWeapons[0].totalbullets = 500;
                                }
                                else
                                {
                                    Player.lstAvailableWeapons[0].totalbullets = SceneEnv.LevelStartingAmmo0;
                                    Player.lstAvailableWeapons[1].IsBought = SceneEnv.LevelStartingW1Purchased;
                                    if (Player.lstAvailableWeapons[1].IsBought)
                                    {
                                        Player.lstAvailableWeapons[1].totalbullets = SceneEnv.LevelStartingAmmo1;
                                    }
                                }
                                Player.MoneyLeft = SceneEnv.LevelStartingScore;
                            }
                            else
                            {
                                // First-level defaults: no money, 500 bullets for weapon 0, and
                                // weapon 1, if present, unbought with no ammo.
                                Player.MoneyLeft = 0;
                                Player.lstAvailableWeapons[0].totalbullets = 500;
                                if (Player.lstAvailableWeapons.Count > 1)
                                {
                                    Player.lstAvailableWeapons[1].IsBought = false;
                                    Player.lstAvailableWeapons[1].totalbullets = 0;
                                }
                                
                                SceneEnv.RestoreAvatarsHealth();
                            }
                        }
                        // A continues through GotoNextLevel, which repeats the current level if
                        // the failure flag is still set, while X opens the shop.
                        if (Engine.KeyBoardDevice.IsKeyDown(Keys.A) || Engine.GamePadDevice.WasButtonPressed(Buttons.A))
                        {
                            
                            gameState = GamePlayState.GotoNextLevel;
                           
                            
                        }
                        else if (Engine.KeyBoardDevice.IsKeyDown(Keys.X) || Engine.GamePadDevice.WasButtonPressed(Buttons.X))
                        {
                            // IsGameInShopping is set on Engine before the state moves to the
                            // shopping screen.
                            Engine.IsGameInShopping = true;
                            

                            gameState = GamePlayState.Shoppingscreen;
                           
                        }
                        break;
                    case GamePlayState.EndScreen:
                        // A on the final screen starts the game again from level 0 with score and
                        // money cleared.
                        if (Engine.KeyBoardDevice.WasKeyPressed(Keys.A) || Engine.GamePadDevice.WasButtonPressed(Buttons.A))
                        {
                            SceneEnv.currentLevel = 0;
                            SceneEnv.Score = 0;
                            Player.MoneyLeft = 0;
                            SceneEnv.moveAvatar = false;
                            
                            GotoLastLevelConditions();

                            // The loop runs backward because each pass removes the current slab
                            // from lstslabs, which keeps the lower indices valid. Each slab and
                            // its glass are hidden, their world updated, and the slab removed from
                            // the scene.
                            for (int i = SceneEnv.lstslabs.Count - 1; i >= 0; --i)
                            {
                                SceneEnv.lstslabs[i].sceneObject.Visibility = ObjectVisibility.None;
                                SceneEnv.lstslabs[i].glassObj.sceneObject.Visibility = ObjectVisibility.None;
                                SceneEnv.lstslabs[i].UpdateWorld();
                                SceneEnv.lstslabs[i].glassObj.UpdateWorld();
                                sceneInterface.ObjectManager.Remove(SceneEnv.lstslabs[i].sceneObject);
                                SceneEnv.lstslabs.Remove(SceneEnv.lstslabs[i]);
                            }
                            // The main avatar is moved back to a fixed start point and its world
                            // updated; all three arrival flags and the all-arrived flag are
                            // cleared.
                            SceneEnv.Avatar.body.Position = new Vector3(0, 1000, 1060);                     
                            SceneEnv.Avatar.UpdateWorld();
                            SceneEnv.AvatarReachedFinalDestination = false;
                            SceneEnv.AvatarOneReachedFinalDestination = false;
                            SceneEnv.AvatarTwoReachedFinalDestination = false;
                            SceneEnv.AllAvatarsReachedFD = false;
                            // The bridge weapon's slab count is reset to 0, which CanIBuySlab
                            // reads, and shields and any remaining slabs are dropped.
                            Player.lstWeapon[(int)WeaponIndex.Bridge].noOfslabs = 0;
                            SceneEnv.lstShields.Clear();
                            SceneEnv.lstslabs.Clear();

                            gameState = GamePlayState.StartTransition;
                        }
                        break;
                }
            }

            // Music is handled only in Menu and Run.
            if (gameState == GamePlayState.Menu || gameState == GamePlayState.Run)
            {
                // Background music starts only when the game does not already hold playback and
                // MediaPlayer reports that the game has control.
                if (Engine.GameSound != null && !gameHasControl)
                {
                    if (MediaPlayer.GameHasControl)
                    {
                        MediaPlayer.Play(Engine.GameSound.mBackgroundMusic);
                        gameHasControl = true;
                    }
                }
                // gameHasControl then mirrors MediaPlayer, so if the user's own music takes over,
                // the music is started again once control returns.
                gameHasControl = MediaPlayer.GameHasControl;
            }

            // A back-to-menu request from LevelManager is handled here as well as in Update.
            if(LevelManager.IsBacktoMenuCalled)
            {
                BackToMenuReset();
            }
            
            ResumeSound_Vibration();
        }

        /// <summary>
        /// Starts loading from the main menu while Engine.StateOfGame is Game, using the same
        /// loading steps as the Menu case of CheckGameStates; in the Exit state it only stops pad
        /// vibration.
        /// </summary>
        private void CheckMenuState()
        {
            if (Engine.StateOfGame == StateOfGame.Game)
            {
                if (gameState == GamePlayState.Menu)
                {
                    // A or Enter on the main menu screen sets level1.Initialized, which both this
                    // method and CheckGameStates test before loading.
                    if (levelManager.MenuSystem.ActiveScreen == levelManager.MenuSystem.MenuScreens[(int)Index.Menu])
                    {
                        if (Engine.GamePadDevice.WasButtonPressed(Buttons.A) || Engine.KeyBoardDevice.WasKeyPressed(Keys.Enter))
                        {
                            level1.Initialized = true;

                        }
                    }
                    if (level1.Initialized && level1[LevelStatesList.Menu].Visible)
                    {

                        // The same single-thread guard as in CheckGameStates; because both check
                        // loadingContentThread and loaded, only one loading thread is started.
                        if (loadingContentThread == null && !loaded)
                        {
                            threadFlag = true;
                            loadingContentThread = new Thread(delegate()
                            {

                                Exiting += delegate(object e, ExitingEventArgs ar)
                                {
                                    if (loadingContentThread != null)
                                    {
                                        loadingContentThread.Abort();
                                    }
                                };

                                InitializeAssets();

                                threadFlag = false;
                                loadingContentThread = null;

                            });
                            threadMessage = "Loading ....";

                            loadingContentThread.Start();
                        }
                        // After loading, the theme and shopping screen count are set as in
                        // CheckGameStates, e.g. Easy gives 5 shopping screens.
                        if (loaded)
                        {
                            if (levelManager.GameThemeReturn == LevelManager.LMGameTheme.Easy)
                                SceneEnv.gameTheme = GameTheme.Easy;
                            else if (levelManager.GameThemeReturn == LevelManager.LMGameTheme.Expert)
                                SceneEnv.gameTheme = GameTheme.Expert;
                            else if (levelManager.GameThemeReturn == LevelManager.LMGameTheme.Killer)
                                SceneEnv.gameTheme = GameTheme.Killer;

                            if (SceneEnv.gameTheme == GameTheme.Easy)
                            {
                                SceneEnv.NoShoppingScreensPresent = 5;
                            }
                            else if (SceneEnv.gameTheme == GameTheme.Expert)
                            {
                                SceneEnv.NoShoppingScreensPresent = 6;
                            }
                            else if (SceneEnv.gameTheme == GameTheme.Killer)
                            {
                                SceneEnv.NoShoppingScreensPresent = 7;
                            }

                            UpdateTargetPositions();

                            SetParametersForAvatarDraw();

                            level1.Initialized = false;

                            gameState = GamePlayState.IntroScreen;
                        }
                    }
                }
            }
            else if (Engine.StateOfGame == StateOfGame.Exit)
            {
                // Vibration is set to zero on both motors when the game is in its Exit state.
                Engine.GamePadDevice.SetVibration(0.0f, 0.0f);
            }
        }

        /// <summary>
        /// Shows or hides the avatars for the theme: Easy shows only Avatar, Expert shows AvatarOne
        /// and hides AvatarTwo, and Killer shows both. Avatar's visibility is set only for Easy,
        /// and each avatar is skipped if it is null.
        /// </summary>
        private void MakeAvatarsPresentAccordingToGameTheme()
        {
            if (!SceneEnv.verifyAvatarsToDrawOrNot)
            {
                if (SceneEnv.Avatar != null)
                {
                    if (SceneEnv.gameTheme == GameTheme.Easy)
                    {
                        SceneEnv.Avatar.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
                    }
                }
                if (SceneEnv.AvatarOne != null)
                {
                    if (SceneEnv.gameTheme == GameTheme.Easy)
                    {
                        SceneEnv.AvatarOne.sceneObject.Visibility = ObjectVisibility.None;
                    }
                    else if (SceneEnv.gameTheme == GameTheme.Expert)
                    {
                        SceneEnv.AvatarOne.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
                    }
                    else if (SceneEnv.gameTheme == GameTheme.Killer)
                    {
                        SceneEnv.AvatarOne.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
                    }
                }
                if (SceneEnv.AvatarTwo != null)
                {
                    if (SceneEnv.gameTheme == GameTheme.Easy)
                    {
                        SceneEnv.AvatarTwo.sceneObject.Visibility = ObjectVisibility.None;
                    }
                    else if (SceneEnv.gameTheme == GameTheme.Expert)
                    {
                        SceneEnv.AvatarTwo.sceneObject.Visibility = ObjectVisibility.None;
                    }
                    else if (SceneEnv.gameTheme == GameTheme.Killer)
                    {
                        SceneEnv.AvatarTwo.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
                    }
                }
                // The flag is set even when some avatars are null, so they are not set up again
                // until the flag is cleared.
                SceneEnv.verifyAvatarsToDrawOrNot = true;
            }
        }
        /// <summary>
        /// Orders each frame: the Sunburn scene first, then exit, pad selection and pause checks,
        /// then trial-mode handling, menu state, and the game states only while the window is
        /// active and not paused.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            // The Sunburn scene is updated on every frame, even while paused, inactive or loading.
            sceneInterface.Update(gameTime);
            
            

            // Exit() is called, but the rest of this frame still runs.
            if (Engine.TriggerState == TriggerStates.GameExit)
            {
                Exit();
            }

            SelectGamePadDevice();

            CheckPauseConditions();
            
            // TO VALIDATE IF THE PLAYER IS PLAYING TRIAL MODE
            if(Guide.IsTrialMode)
            {
                // trailOnce is cleared on every trial-mode frame before the test below, so in
                // trial mode the repeat guard there is Guide.IsVisible and the level check rather
                // than trailOnce.
                trailOnce = false;
            }

            // Beyond level 2 in trial mode, an asynchronous Guide message box is shown, with
            // promptCallBack handling the reply.
            if(!Guide.IsVisible && Guide.IsTrialMode  && SceneEnv.currentLevel > 2 && !trailOnce)
            {
                Guide.BeginShowMessageBox(Engine.GamePadDevice.PlayerIndex, "Trial period expired", "Unlock to play full game.", new string[] { "Ok" }, 0, MessageBoxIcon.None, new AsyncCallback(promptCallBack), null);
                // The level's menu state is hidden and both back-to-menu resets run, so play ends
                // while the box is on screen.
                level1.Initialized = false;
                level1[LevelStatesList.Menu].Visible = false;
                BackToMenuReset();
                levelManager.BacktoMenuResetConditions();
                trailOnce = true;
            }

            /*TO EXECUTE WHEN GAME IN TRAIL VERSION*/
            if (Guide.IsTrialMode && !executeOnce)
            {
                // Runs once per trial session, guarded by executeOnce: the DummyMenu screen is
                // made active and an unlock entry is appended to the main menu.
                levelManager.MenuSystem.ActiveScreen = levelManager.MenuSystem.MenuScreens[(int)Index.DummyMenu];
                levelManager.MenuSystem.MenuScreens[(int)Index.Menu].AddMenuItem("Unlock FullGame", levelManager.MenuSystem.MenuScreens[(int)Index.Menu],
                                                                                  MenuState.UnlockFullGame);

                // The appended item is the last in itemList, so Count - 1 addresses it for its
                // texture and position.
                levelManager.MenuSystem.MenuScreens[(int)Index.Menu].itemList[levelManager.MenuSystem.MenuScreens[(int)Index.Menu].itemList.Count - 1].texture
                                = Engine.Content.Load<Texture2D>("Content/buttons-2/gc_unlockgame_v001");

                levelManager.MenuSystem.MenuScreens[(int)Index.Menu].itemList[levelManager.MenuSystem.MenuScreens[(int)Index.Menu].itemList.Count - 1].position =
                                                                                new Vector2(Engine.SafeArea.Center.X - 150, 485);
                executeOnce = true;
                // Brightness and contrast are locked in trial mode, and a notice explains that
                // game data is not saved.
                levelManager.MenuSystem.MenuScreens[(int)Index.Preferences].itemList[(int)OptionItemsList.Brightness].isLocked = true;
                levelManager.MenuSystem.MenuScreens[(int)Index.Preferences].itemList[(int)OptionItemsList.Contrast].isLocked = true;
                trailModeMsg = "Trial mode doesn't save your game data";
            }


            // Outside trial mode, such as after an unlock, the entry at index 4 is removed,
            // selection goes back to the first item, the locks are lifted and executeOnce is
            // cleared.
            if (!Guide.IsTrialMode && levelManager.MenuSystem.MenuScreens[(int)Index.Menu].itemList.Count > 4)
            {
                levelManager.MenuSystem.MenuScreens[(int)Index.Menu].itemList.RemoveAt(4);
                levelManager.MenuSystem.MenuScreens[(int)Index.Menu].selectedItem = 0;
                executeOnce = false;
                levelManager.MenuSystem.MenuScreens[(int)Index.Preferences].itemList[(int)OptionItemsList.Brightness].isLocked = false;
                levelManager.MenuSystem.MenuScreens[(int)Index.Preferences].itemList[(int)OptionItemsList.Contrast].isLocked = false;
                trailModeMsg = string.Empty;
            }
             

            // checking the gameState if the the game is for the first time or it's in gameplay
                CheckMenuState(); 


            // When the window is inactive or the engine is paused, only sound and vibration are
            // paused; no game state advances.
            if (IsActive && !Engine.IsPaused)
            {
                
                if (Engine.StateOfGame != StateOfGame.Exit)
                {
                    
                    CheckGameStates();
                    // Update repeats the music handling after CheckGameStates, and here skips Play
                    // when mBackgroundMusic is null.
                    if (gameState == GamePlayState.Menu || gameState == GamePlayState.Run)
                    {
                        if (Engine.GameSound != null && !gameHasControl)
                        {
                            if (MediaPlayer.GameHasControl)
                            {
                                if (Engine.GameSound.mBackgroundMusic != null)
                                    MediaPlayer.Play(Engine.GameSound.mBackgroundMusic);
                                gameHasControl = true;
                            }
                        }
                        gameHasControl = MediaPlayer.GameHasControl;
                    }

                    // A back-to-menu request also clears trailOnce and sets the engine state to
                    // MainMenu.
                    if (LevelManager.IsBacktoMenuCalled)
                    {
                        BackToMenuReset();
                        trailOnce = false;
                        Engine.StateOfGame = StateOfGame.MainMenu;
                    }
                    // Engine.Update is skipped while the loading thread runs, so engine updates do
                    // not overlap InitializeAssets.
                    if(!threadFlag)
                        Engine.Update(gameTime);


                    
                    
                    ResumeSound_Vibration();
                }
                else
                {
                    // In the Exit state the game states are skipped, but back-to-menu requests are
                    // handled and Engine.Update runs without the loading check.
                    if (LevelManager.IsBacktoMenuCalled)
                    {
                        trailOnce = false;
                        BackToMenuReset();
                        Engine.StateOfGame = StateOfGame.MainMenu;
                    }
                    Engine.Update(gameTime);
                    
                }

            }
            else
            {
                PauseSound_Vibration();
                
            }
            // base.Update is called last, so components owned by Game update after the game logic
            // each frame.
            base.Update(gameTime);
        }


        /// <summary>
        /// Returns which avatar has the least health: 1 for Avatar, 2 for AvatarOne, 3 for
        /// AvatarTwo. For example, 40, 70 and 90 give 1; 80, 50 and 60 give 2; 80, 50 and 30 give
        /// 3.
        /// </summary>
        private int ReturnMinHealthAvatarNumber()
        {
            // tempHealth1 holds the lower of the first two healths; if it is not below
            // AvatarTwo's, 3 is returned, so AvatarTwo wins any tie with that minimum.
            tempHealth1 = MathHelper.Min(SceneEnv.avatarHealth, SceneEnv.avatarOneHealth);
            if (tempHealth1 < SceneEnv.avatarTwoHealth)
            {
                // When Avatar and AvatarOne have equal health below AvatarTwo's, the strict test
                // here returns 2.
                if (SceneEnv.avatarHealth < SceneEnv.avatarOneHealth)
                    return 1;
                else
                    return 2;
            }
            else
            {
                return 3;
            }
        }

        /// <summary>
        /// Decides whether another bridge slab may be bought from the current slab count and bridge
        /// towers bought. Up to 4 slabs need no tower, and each further band of five needs one
        /// more, capped at four towers from 20 slabs on.
        /// </summary>
        private bool CanIBuySlab()
        {
            // totalSlabsPresent is a field, and the count is read from the bridge weapon, which
            // the final screen resets to 0.
            totalSlabsPresent = Player.lstWeapon[(int)WeaponIndex.Bridge].noOfslabs;
            if (totalSlabsPresent <= 4)
            {
                return true;

            }
            else if (totalSlabsPresent >= 5 && totalSlabsPresent <= 9)
            {
                // Example: with 7 slabs, one tower allows a purchase; with 12 slabs and only one
                // tower, the 10 to 14 band below returns false.
                if (SceneEnv.NoOfBridgeTowersBought >= 1)
                {
                    return true;

                }
                else
                {
                    return false;
                }
            }
            else if (totalSlabsPresent >= 10 && totalSlabsPresent <= 14)
            {
                if (SceneEnv.NoOfBridgeTowersBought >= 2)
                {
                    return true;

                }
                else
                {
                    return false;
                }

            }
            else if (totalSlabsPresent >= 15 && totalSlabsPresent <= 19)
            {
                if (SceneEnv.NoOfBridgeTowersBought >= 3)
                {
                    return true;

                }
                else
                {
                    return false;
                }

            }
            else if (totalSlabsPresent >= 20 && totalSlabsPresent <= 24)
            {
                if (SceneEnv.NoOfBridgeTowersBought >= 4)
                {
                    return true;

                }
                else
                {
                    return false;
                }

            }
            else if (totalSlabsPresent >= 25)
            {
                // From 25 slabs upward the need stays at four towers, the same as for 20 to 24.
                if (SceneEnv.NoOfBridgeTowersBought >= 4)
                {
                    return true;

                }
                else
                {
                    return false;
                }

            }
            return true;

        }
    }
}
