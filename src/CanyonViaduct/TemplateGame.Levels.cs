/*
 * Resets and sets up the game's levels on one partial of the main game class. It returns every
 * level, enemy, bridge and purchase to new-game defaults, prepares the next, current or last
 * level, rebuilds the chain of slabs the avatar walks on, runs the fade between screens and saves
 * high scores. Nearly all state lives in the static SceneEnv and Player members and in instance
 * fields such as Totaltime, gameState and bgLayerDepth, and these methods write them directly.
 * Each level-setup method first turns Player.lstAvailableSlabs into slabs appended to
 * SceneEnv.lstslabs, then clears that list, then aims the avatar at the newest slab and sets
 * SceneEnv.moveAvatar. StartTransitionConditions advances the fade by one step per call, so it has
 * to be called repeatedly until it changes gameState.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Effects.Scene;
using SynapseGaming.LightingSystem.Handlers;
using SynapseGaming.LightingSystem.Lights;
using SynapseGaming.LightingSystem.Rendering;
using SynapseGaming.LightingSystem.Shadows;
using SynapseGaming.LightingSystem.Editor;
using SynapseGaming.LightingSystem.Lights.Volume;
using SynapseGaming.LightingSystem.Effects;
using YEngine;
using SynapseGaming.LightingSystem.Effects.Renderers;

namespace CanyonViaduct
{
    using AvatarDescription = Microsoft.Xna.Framework.GamerServices.AvatarDescription;
    using AvatarRenderer = Microsoft.Xna.Framework.GamerServices.AvatarRenderer;

    public partial class TemplateGame : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Visibility given to the avatar that AddAvatar submits, so it is drawn and also casts
        /// shadows.
        /// </summary>
        private const ObjectVisibility AvatarVisibility = ObjectVisibility.RenderedAndCastShadows;

        /// <summary>
        /// Puts the whole game back to its new-game state when returning to the menu. Flags come
        /// first, then menu selection, avatar and bridge positions, counters and enemy flags. Slabs
        /// are made visible before they are cleared, and Reset runs last, after SceneEnv has its
        /// default values.
        /// </summary>
        private void BackToMenuReset()
        {
            levelManager.levelManagerState = LevelManagerState.TitleToStartMenu;
            LevelManager.IsBacktoMenuCalled = false;
            SceneEnv.verifyAvatarsToDrawOrNot = false;
            SceneEnv.IsLevelBridgeCollapseCanStart = false;
            SceneEnv.IsLevelBridgeCollapseHappened = false;
            SceneEnv.IsLevel1FinishSceneDone = false;
            SceneEnv.IsLevel1FinishSceneToStart = false;
            SceneEnv.level1FinishSceneStarted = false;
            SceneEnv.AvatarReachedFinalDestination = false;
            SceneEnv.AvatarOneReachedFinalDestination = false;
            SceneEnv.AvatarTwoReachedFinalDestination = false;
            SceneEnv.moveAvatar = false;
            SceneEnv.avatarOneTargetSet = false;
            SceneEnv.avatarTwoTargetSet = false;
            // Each avatar target is set to the same point its avatar is moved to further down, and
            // moveAvatar is false, so no avatar has a move pending after the reset.
            SceneEnv.avatar_TargetPos = new Vector3(0, 1000, 1060);
            SceneEnv.avatarOneTarget = new Vector3(150, 1000, 375);
            SceneEnv.avatarTwoTarget = new Vector3(-350, 1000, 125);

            // A new game starts with two minutes; GotoNextLevelConditions and
            // GotoCurrentLevelConditions each add one more minute.
            Totaltime = new TimeSpan(0, 2, 0);
            selectedIndex = 0;
            // The count of seven is fixed, so lstShoppingScreens and Player.lstMachineItem must
            // each hold at least seven entries or the indexing fails.
            for (var i = 0; i < 7; i++)
            {
                lstShoppingScreens[i].isSelected = false;
                Player.lstMachineItem[i].isSelected = false;
                // Lays the screens side by side 1280 units apart; screen 3, for example, goes to x
                // = 3840. Zeroing the offsets below returns this row to its starting scroll.
                lstShoppingScreens[i].position = Vector2.Zero + new Vector2(1280, 0) * i;
            }
            // After every entry is deselected, only the first screen and the first machine item
            // are selected, which matches selectedIndex 0.
            lstShoppingScreens[0].isSelected = true;
            Player.lstMachineItem[0].isSelected = true;
            offsetPosLeft = 0;
            offsetPosRight = 0;
            gameState = GamePlayState.Menu;
            
            LeftVibration = 0;
            RightVibration = 0;



            //Reset all global state variables here
            

            SceneEnv.Avatar.body.Position = new Vector3(0, 1000, 1060);
            // As everywhere in this file, UpdateWorld is called after a body position or
            // visibility is changed.
            SceneEnv.Avatar.UpdateWorld();
            // The bridge weapon's slab count is emptied, weapon 0 goes back to 500 bullets, and
            // weapon 1 is emptied and unbought. Here lstAvailableWeapons is not rebuilt, so its
            // current first entry becomes the gun.
            Player.lstWeapon[(int)WeaponIndex.Bridge].noOfslabs = 0;
            Player.lstWeapon[0].totalbullets = 500;
            Player.lstWeapon[1].totalbullets = 0;
            Player.lstWeapon[1].IsBought = false;
            Player.currentGun = Player.lstAvailableWeapons[0];
            Player.selectedWeapon = 0;
            Player.MoneyLeft = 0;
            SceneEnv.Score = 0;
            // Every bought bridge piece in the three bridge lists is marked unbought and shown
            // again with shadows.
            for (var i = 0; i < SceneEnv.lstUpSmallBridges.Count; i++)
            {
                SceneEnv.lstUpSmallBridges[i].IsBought = false;
                SceneEnv.lstUpSmallBridges[i].sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
                SceneEnv.lstUpSmallBridges[i].UpdateWorld();
            }
            for (var i = 0; i < SceneEnv.lstDownLongBridges.Count; i++)
            {
                SceneEnv.lstDownLongBridges[i].IsBought = false;
                SceneEnv.lstDownLongBridges[i].sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
                SceneEnv.lstDownLongBridges[i].UpdateWorld();
            }
            for (var i = 0; i < SceneEnv.lstBridgeTowers.Count; i++)
            {
                SceneEnv.lstBridgeTowers[i].isBought = false;
                SceneEnv.lstBridgeTowers[i].sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
                SceneEnv.lstBridgeTowers[i].UpdateWorld();
            }


            SceneEnv.AvatarOne.body.Position = new Vector3(150, 1000, 375);
            SceneEnv.AvatarOne.UpdateWorld();

            SceneEnv.AvatarTwo.body.Position = new Vector3(-350, 1000, 125);
            SceneEnv.AvatarTwo.UpdateWorld();

            SceneEnv.NoOfBridgeTowersBought = 0;
            SceneEnv.NoOfLongBridgesBought = 0;
            SceneEnv.NoOfSmallBridgesBought = 0;
            SceneEnv.smallBridgesMoved = 0;
            SceneEnv.longBridgesMoved = 0;            
            // With currentLevel at 0, the next fade-out in StartTransitionConditions goes to
            // ScriptScreen and not Run.
            SceneEnv.currentLevel = 0;

            SceneEnv.Score = 0;
            SceneEnv.NoofEnemyshots = 0;
            // Twenty is the level formula 20 + currentLevel * 10 used elsewhere, taken at level 0.
            // totalEnemiesAlive starts equal to it.
            SceneEnv.enemiesTobeKilled = 20;
            SceneEnv.totalEnemiesAlive = SceneEnv.enemiesTobeKilled;
            // Clears every movement and attack flag on each enemy and makes it visible again. The
            // same set of flags is cleared in the level-setup methods below.
            for (int index = 0; index < SceneEnv.lstEnemies.Count; index++)
            {
                SceneEnv.lstEnemies[index].createRandomPoint = false;
                SceneEnv.lstEnemies[index].enemyGotLocked = false;
                SceneEnv.lstEnemies[index].isJumpHappenedOnce = false;
                SceneEnv.lstEnemies[index].avatarOnesDefaultPositionReached = false;
                SceneEnv.lstEnemies[index].comingFromUpBridge1After12slabs = false;
                SceneEnv.lstEnemies[index].comingFromDownBridge3After15slabs = false;
                SceneEnv.lstEnemies[index].zombieReachedDefaultTargetPos = false;
                SceneEnv.lstEnemies[index].generatedOnMainPath = false;
                SceneEnv.lstEnemies[index].upZombieReachedDefaultTargetPos = false;
                SceneEnv.lstEnemies[index].upZombieReachedHalfTargetPos = false;
                SceneEnv.lstEnemies[index].downZombieReachedDefaultTargetPos = false;
                SceneEnv.lstEnemies[index].downZombieReachedHalfTargetPos = false;
                SceneEnv.lstEnemies[index].downZombieTakenDeadPosition = false;
                SceneEnv.lstEnemies[index].downZombieGotLocked = false;
                SceneEnv.lstEnemies[index].upZombieGotLocked = false;
                SceneEnv.lstEnemies[index].decidedToAttackAvatarOnSlabs = false;
                SceneEnv.lstEnemies[index].decidedToAttackAvatarTwoOnSlabs = false;
                SceneEnv.lstEnemies[index].retracingFromAvatarTwoBack = false; 


                SceneEnv.lstEnemies[index].body.AnimationSceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
            }
            for (var index = 0; index < SceneEnv.lstEnemies.Count; index++)
            {
                // Base speed only; GotoNextLevelConditions adds a random part and a bonus for each
                // level.
                SceneEnv.lstEnemies[index].speed = 0.22f;
            }
            // Slabs are shown again before the list is cleared, so any object still holding one is
            // left visible.
            for (var index = 0; index < SceneEnv.lstslabs.Count; index++)
            {
                SceneEnv.lstslabs[index].sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
                SceneEnv.lstslabs[index].glassObj.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
                SceneEnv.lstslabs[index].UpdateWorld();
                SceneEnv.lstslabs[index].glassObj.UpdateWorld();
            }

            // Once lstslabs is empty, the next level setup builds its first slab at the fixed
            // start point (0, 1000, 1025).
            SceneEnv.lstShields.Clear();
            SceneEnv.lstslabs.Clear();

            SceneEnv.ResetUpnDownPillars();
            SceneEnv.RestoreAvatarsHealth();
            // Runs after all of SceneEnv's fields are set, so the reset of the player, SceneEnv
            // and enemies starts from those defaults.
            Reset();
        }

        /// <summary>
        /// Hands the reset to the player, SceneEnv and each enemy, in that order.
        /// </summary>
        private void Reset()
        {
            player.Reset();

            SceneEnv.Reset();

            for (int i = 0; i < SceneEnv.lstEnemies.Count; i++)
                SceneEnv.lstEnemies[i].Reset();
            
        }

        private void SetParametersForAvatarDraw()
        {
        }

        /// <summary>
        /// Music and game audio are paused together, and only while the media player is playing.
        /// The vibration flag keeps vibration from being paused a second time.
        /// </summary>
        private void PauseSound_Vibration()
        {
            if (MediaPlayer.State == MediaState.Playing)
            {
                MediaPlayer.Pause();
                gameAudio.PauseSound();
            }

            if (!Engine.GamePadDevice.vibrationPaused)
                Engine.GamePadDevice.PauseVibration();
        }

        private void InitializeAssets()
        {
            // Marks loading as done; no assets are loaded here.
            loaded = true;


        }

        private void UpdateScoreData(int levelNo, int NoEnemiesKilled)
        {
            HighScoreData currentData = (HighScoreData)GlobalVariablePool.GetValue("HighScoreData");

            // Scores from the Easy theme are saved under the label "Normal"; every other theme is
            // saved under its enum name, such as "Expert".
            if (SceneEnv.gameTheme == GameTheme.Easy)
            {
                HighScores.SaveHighScore(levelManager.MenuSystem.PlayerName,levelNo, NoEnemiesKilled, "Normal");
            }
            else
            {
                HighScores.SaveHighScore(levelManager.MenuSystem.PlayerName, levelNo, NoEnemiesKilled, SceneEnv.gameTheme.ToString());
            }
            

            
        }

        /// <summary>
        /// Replaces the avatar: any one added before is removed from the AvatarManager before the
        /// new one is submitted, so this method keeps at most one avatar of its own in the scene.
        /// </summary>
        public void AddAvatar(AvatarRenderer avatarRenderer, AvatarDescription avatarDescription)
        {
            if (avatarObject != null)
            {
                sceneInterface.AvatarManager.Remove(avatarObject);
            }
            avatarObject = new SynapseGaming.LightingSystem.Rendering.Avatar(avatarRenderer, avatarDescription);           
            avatarObject.Visibility = AvatarVisibility;
            sceneInterface.AvatarManager.Submit(avatarObject);
        }

        public void UpdateTargetPositions()
        {
            // Acts only with two or more slabs. Target 0 becomes the newest slab's position, and
            // targets 1 and 2 move along Z by (count - 1) * 50; with 4 slabs that is -150. Since
            // += is used, every call moves them again from where they already are.
            if (SceneEnv.lstslabs.Count > 1)
            {
                SceneEnv.targetPositions[0] = SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].body.Position;
                int target_offset = (SceneEnv.lstslabs.Count - 1) * 50;
                SceneEnv.targetPositions[1] += new Vector3(0f, 0f,  - target_offset);
                SceneEnv.targetPositions[2] += new Vector3(0f, 0f, - target_offset);
            }
        }

        /// <summary>
        /// Restarts the level at its current number: the kill target grows with the level (level 2
        /// gives 20 + 2 * 10 = 40), the timer goes to one minute, and enemies may pick new random
        /// points.
        /// </summary>
        public void LevelRestartConditions()
        {
            SceneEnv.NoofEnemyshots = 0;
            SceneEnv.enemiesTobeKilled = 20 + (SceneEnv.currentLevel * 10);
            for (int i = 0; i < SceneEnv.lstEnemies.Count; i++)
            {
                SceneEnv.lstEnemies[i].createRandomPoint = false;
                SceneEnv.lstEnemies[i].body.AnimationSceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
            }
            Totaltime = new TimeSpan(0, 1, 0);

            //remove all slabs exceptthe first one
             for (int i = SceneEnv.lstslabs.Count - 1; i > 0; i--)
            {
                SceneEnv.lstslabs.Remove(SceneEnv.lstslabs[i]);
            }
             SceneEnv.lstShields.Clear();
        }

        /// <summary>
        /// Prepares the next level: the kill target comes from the current level, finish-scene and
        /// bridge-collapse flags are cleared, one minute is added to the time left, enemy flags are
        /// cleared, speeds are rolled again, and bought slabs are added to the chain.
        /// </summary>
        public void GotoNextLevelConditions()
        {
            SceneEnv.NoofEnemyshots = 0;
            SceneEnv.enemiesTobeKilled = 20 + (SceneEnv.currentLevel * 10);
            SceneEnv.totalEnemiesAlive = SceneEnv.enemiesTobeKilled;
            SceneEnv.IsLevelBridgeCollapseCanStart = false;
            SceneEnv.IsLevelBridgeCollapseHappened = false;
            SceneEnv.IsLevel1FinishSceneDone = false;
            SceneEnv.IsLevel1FinishSceneToStart = false;
            SceneEnv.level1FinishSceneStarted = false;
            SceneEnv.AmmoOverCT.timeFlagStart = false;

            // Adds to the time that is left instead of replacing it, so unused time carries into
            // the next level.
            Totaltime += new TimeSpan(0, 1, 0);
            for (int i = 0; i < SceneEnv.lstEnemies.Count; i++)
            {
                SceneEnv.lstEnemies[i].createRandomPoint = false;
                SceneEnv.lstEnemies[i].enemyGotLocked = false;
                SceneEnv.lstEnemies[i].isJumpHappenedOnce = false;
                SceneEnv.lstEnemies[i].avatarOnesDefaultPositionReached = false;
                SceneEnv.lstEnemies[i].comingFromUpBridge1After12slabs = false;
                SceneEnv.lstEnemies[i].comingFromDownBridge3After15slabs = false;
                SceneEnv.lstEnemies[i].zombieReachedDefaultTargetPos = false;
                SceneEnv.lstEnemies[i].generatedOnMainPath = false;
                SceneEnv.lstEnemies[i].upZombieReachedDefaultTargetPos = false;
                SceneEnv.lstEnemies[i].upZombieReachedHalfTargetPos = false;
                SceneEnv.lstEnemies[i].downZombieReachedDefaultTargetPos = false;
                SceneEnv.lstEnemies[i].downZombieReachedHalfTargetPos = false;
                SceneEnv.lstEnemies[i].downZombieTakenDeadPosition = false;
                SceneEnv.lstEnemies[i].downZombieGotLocked = false;
                SceneEnv.lstEnemies[i].upZombieGotLocked = false;
                SceneEnv.lstEnemies[i].decidedToAttackAvatarOnSlabs = false;
                SceneEnv.lstEnemies[i].decidedToAttackAvatarTwoOnSlabs = false;
                SceneEnv.lstEnemies[i].retracingFromAvatarTwoBack = false; 

                SceneEnv.lstEnemies[i].body.AnimationSceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
            }
            for (var i = 0; i < SceneEnv.lstEnemies.Count; i++)
            {
                // Speed is 0.22 plus 0.02 times a random value plus 0.01 for each level. At level
                // 3 with a random value of 0.5, that is 0.22 + 0.01 + 0.03 = 0.26.
                SceneEnv.lstEnemies[i].speed = 0.22f + 0.02f*(RandomVarClass.GetRandomFloat()) +SceneEnv.currentLevel*0.01f;
            }

            // add the slabs available
             for (var index = 0; index < Player.lstAvailableSlabs.Count; index++)
            {
                {
                    if (SceneEnv.lstslabs.Count == 0)
                    {
                        SceneEnv.lstslabs.Add(CreateSlab(
                        new Vector3(0f, 1000, 1025))
                            );
                    }
                    else if (SceneEnv.lstslabs.Count > 0)
                    {
                        SceneEnv.lstslabs.Add(
                            CreateSlab(SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].body.Position - slabPosOffSet));
                    }
                }
            }
            // The pending list is emptied after use so the same purchases are not added twice by a
            // later setup call.
            Player.lstAvailableSlabs.Clear();

             // The avatar walks to the newest slab only if that slab has health left. From 30
             // slabs on it heads for avatarFDVec instead. moveAvatar is set whenever there is at
             // least one slab, even if the target stays unchanged.
             if (SceneEnv.lstslabs.Count >= 1)
             {
                 if (SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].SlabHealth > 0)
                 {
                     if(SceneEnv.lstslabs.Count<30)
                        SceneEnv.avatar_TargetPos = SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].body.Position;
                     else
                        SceneEnv.avatar_TargetPos = SceneEnv.avatarFDVec;
                 }
                 SceneEnv.moveAvatar = true;
             }
        }

        /// <summary>
        /// Replays the current level. It works like GotoNextLevelConditions, but also puts every
        /// enemy's state back to None and clears IsAnyAvatarDied. It leaves enemy speeds and the
        /// finish-scene flags as they are.
        /// </summary>
        public void GotoCurrentLevelConditions()
        {
            SceneEnv.NoofEnemyshots = 0;
            SceneEnv.enemiesTobeKilled = 20 + (SceneEnv.currentLevel * 10);
            SceneEnv.totalEnemiesAlive = SceneEnv.enemiesTobeKilled;

            SceneEnv.IsAnyAvatarDied = false;
            SceneEnv.AmmoOverCT.timeFlagStart = false;
            SceneEnv.IsLevelBridgeCollapseCanStart = false;
            SceneEnv.IsLevelBridgeCollapseHappened = false;

            // One minute is added to the time left, as in GotoNextLevelConditions.
            Totaltime += new TimeSpan(0, 1, 0);

            for (int i = 0; i < SceneEnv.lstEnemies.Count; i++)
            {
                SceneEnv.lstEnemies[i].state = EnemyState.None;
                SceneEnv.lstEnemies[i].createRandomPoint = false;
                SceneEnv.lstEnemies[i].enemyGotLocked = false;
                SceneEnv.lstEnemies[i].isJumpHappenedOnce = false;
                SceneEnv.lstEnemies[i].avatarOnesDefaultPositionReached = false;
                SceneEnv.lstEnemies[i].comingFromUpBridge1After12slabs = false;
                SceneEnv.lstEnemies[i].comingFromDownBridge3After15slabs = false;
                SceneEnv.lstEnemies[i].zombieReachedDefaultTargetPos = false;
                SceneEnv.lstEnemies[i].generatedOnMainPath = false;
                SceneEnv.lstEnemies[i].upZombieReachedDefaultTargetPos = false;
                SceneEnv.lstEnemies[i].upZombieReachedHalfTargetPos = false;
                SceneEnv.lstEnemies[i].downZombieReachedDefaultTargetPos = false;
                SceneEnv.lstEnemies[i].downZombieReachedHalfTargetPos = false;
                SceneEnv.lstEnemies[i].downZombieTakenDeadPosition = false;
                SceneEnv.lstEnemies[i].downZombieGotLocked = false;
                SceneEnv.lstEnemies[i].upZombieGotLocked = false;
                SceneEnv.lstEnemies[i].decidedToAttackAvatarOnSlabs = false;
                SceneEnv.lstEnemies[i].decidedToAttackAvatarTwoOnSlabs = false;
                SceneEnv.lstEnemies[i].retracingFromAvatarTwoBack = false; 
                SceneEnv.lstEnemies[i].body.AnimationSceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
            }

            
            // add the slabs available
            for (var index = 0; index < Player.lstAvailableSlabs.Count; index++)
            {
                {
                    if (SceneEnv.lstslabs.Count == 0)
                    {
                        SceneEnv.lstslabs.Add(CreateSlab(
                          new Vector3(0f, 1000, 1025))
                            );
                    }
                    else if (SceneEnv.lstslabs.Count > 0)
                    {
                        SceneEnv.lstslabs.Add(
                            CreateSlab(SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].body.Position - slabPosOffSet));
                    }
                }
            }
            // Clearing afterwards stops pending slabs from being built a second time.
            Player.lstAvailableSlabs.Clear();

             // The avatar is aimed at the last slab, or at avatarFDVec from 30 slabs on, only
             // while that slab has health. The move is started for any non-empty chain.
             if (SceneEnv.lstslabs.Count >= 1)
             {
                 if (SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].SlabHealth > 0)
                 {
                     if (SceneEnv.lstslabs.Count < 30)
                         SceneEnv.avatar_TargetPos = SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].body.Position;
                     else
                         SceneEnv.avatar_TargetPos = SceneEnv.avatarFDVec;
                 }
                 SceneEnv.moveAvatar = true;
             }
        }

        /// <summary>
        /// Starts the game again at a harder theme. It resets avatars, weapons, money, score,
        /// bridges, enemies and slabs the same way BackToMenuReset does. It does not change
        /// currentLevel, the menu state or gameState, and it does not call Reset.
        /// </summary>
        public void GotoLastLevelConditions()
        {
            SceneEnv.NoofEnemyshots = 0;
            // Uses currentLevel as it stands, since this method never resets it.
            SceneEnv.enemiesTobeKilled = 20 + (SceneEnv.currentLevel * 10);
            SceneEnv.totalEnemiesAlive = SceneEnv.enemiesTobeKilled;

            

            SceneEnv.verifyAvatarsToDrawOrNot = false;
            SceneEnv.AmmoOverCT.timeFlagStart = false;

            // Easy becomes Expert with six shopping screens, and Expert becomes Killer with seven.
            // Killer matches neither branch, so theme and screen count stay as they are.
            if (SceneEnv.gameTheme == GameTheme.Easy)
            {
                SceneEnv.gameTheme = GameTheme.Expert;
                SceneEnv.NoShoppingScreensPresent =6;
            }
            else if(SceneEnv.gameTheme == GameTheme.Expert)
            {
                SceneEnv.gameTheme = GameTheme.Killer;
                SceneEnv.NoShoppingScreensPresent = 7;
            }


            SceneEnv.IsAnyAvatarDied = false;
            SceneEnv.RestoreAvatarsHealth();
            SceneEnv.IsLevelBridgeCollapseCanStart = false;
            SceneEnv.IsLevelBridgeCollapseHappened = false;
            SceneEnv.IsLevel1FinishSceneDone = false;
            SceneEnv.IsLevel1FinishSceneToStart = false;
            SceneEnv.level1FinishSceneStarted = false;
            SceneEnv.moveAvatar = false;
            SceneEnv.avatarOneTargetSet = false;
            SceneEnv.avatarTwoTargetSet = false;
            // Each target equals the spawn point its avatar is moved to below, so no walk is
            // pending.
            SceneEnv.avatar_TargetPos = new Vector3(0, 1000, 1060);
            SceneEnv.avatarOneTarget = new Vector3(150, 1000, 375);
            SceneEnv.avatarTwoTarget = new Vector3(-350, 1000, 125);

            SceneEnv.Avatar.body.Position = new Vector3(0, 1000, 1060);
            SceneEnv.Avatar.UpdateWorld();
            Player.lstWeapon[(int)WeaponIndex.Bridge].noOfslabs = 0;
            Player.lstWeapon[0].totalbullets = 500;
            Player.lstWeapon[1].totalbullets = 0;
            Player.lstWeapon[1].IsBought = false;
            // The weapons on offer shrink back to the default gun alone, so currentGun set below
            // is weapon 0. Its visibility is Rendered, without shadows.
            Player.lstAvailableWeapons.Clear();
            Player.lstAvailableWeapons.Add(Player.lstWeapon[0]);
            Player.lstWeapon[0].sceneObject.Visibility = ObjectVisibility.Rendered;
            Player.currentGun = Player.lstAvailableWeapons[0];
            Player.selectedWeapon = 0;
            Player.MoneyLeft = 0;
            SceneEnv.Score = 0;
            // The timer is set to two minutes, the same as a new game, not increased.
            Totaltime = new TimeSpan(0, 2, 0);
            for (var i = 0; i < SceneEnv.lstUpSmallBridges.Count; i++)
            {
                SceneEnv.lstUpSmallBridges[i].IsBought = false;
                SceneEnv.lstUpSmallBridges[i].sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
                SceneEnv.lstUpSmallBridges[i].UpdateWorld();
            }
            for (var i = 0; i < SceneEnv.lstDownLongBridges.Count; i++)
            {
                SceneEnv.lstDownLongBridges[i].IsBought = false;
                SceneEnv.lstDownLongBridges[i].sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
                SceneEnv.lstDownLongBridges[i].UpdateWorld();
            }
            for (var i = 0; i < SceneEnv.lstBridgeTowers.Count; i++)
            {
                SceneEnv.lstBridgeTowers[i].isBought = false;
                SceneEnv.lstBridgeTowers[i].sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
                SceneEnv.lstBridgeTowers[i].UpdateWorld();
            }


            SceneEnv.AvatarOne.body.Position = new Vector3(150, 1000, 375);
            SceneEnv.AvatarOne.UpdateWorld();

            SceneEnv.AvatarTwo.body.Position = new Vector3(-350, 1000, 125);
            SceneEnv.AvatarTwo.UpdateWorld();

            SceneEnv.NoOfBridgeTowersBought = 0;
            SceneEnv.NoOfLongBridgesBought = 0;
            SceneEnv.NoOfSmallBridgesBought = 0;
            SceneEnv.smallBridgesMoved = 0;
            SceneEnv.longBridgesMoved = 0;


            for (int i = 0; i < SceneEnv.lstEnemies.Count; i++)
            {
                SceneEnv.lstEnemies[i].createRandomPoint = false;
                SceneEnv.lstEnemies[i].enemyGotLocked = false;
                SceneEnv.lstEnemies[i].isJumpHappenedOnce = false;
                SceneEnv.lstEnemies[i].avatarOnesDefaultPositionReached = false;
                SceneEnv.lstEnemies[i].comingFromUpBridge1After12slabs = false;
                SceneEnv.lstEnemies[i].comingFromDownBridge3After15slabs = false;
                SceneEnv.lstEnemies[i].zombieReachedDefaultTargetPos = false;
                SceneEnv.lstEnemies[i].generatedOnMainPath = false;
                SceneEnv.lstEnemies[i].upZombieReachedDefaultTargetPos = false;
                SceneEnv.lstEnemies[i].upZombieReachedHalfTargetPos = false;
                SceneEnv.lstEnemies[i].downZombieReachedDefaultTargetPos = false;
                SceneEnv.lstEnemies[i].downZombieReachedHalfTargetPos = false;
                SceneEnv.lstEnemies[i].downZombieTakenDeadPosition = false;
                SceneEnv.lstEnemies[i].downZombieGotLocked = false;
                SceneEnv.lstEnemies[i].upZombieGotLocked = false;
                SceneEnv.lstEnemies[i].decidedToAttackAvatarOnSlabs = false;
                SceneEnv.lstEnemies[i].decidedToAttackAvatarTwoOnSlabs = false;
                SceneEnv.lstEnemies[i].retracingFromAvatarTwoBack = false; 


                SceneEnv.lstEnemies[i].body.AnimationSceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
            }
            // Enemy speed goes back to the base 0.22 without the random part or the level bonus.
            for (var i = 0; i < SceneEnv.lstEnemies.Count; i++)
            {
                SceneEnv.lstEnemies[i].speed = 0.22f;
            }
            // Slabs are made visible again before the list is cleared, as in BackToMenuReset.
            for (var index = 0; index < SceneEnv.lstslabs.Count; index++)
            {
                SceneEnv.lstslabs[index].sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
                SceneEnv.lstslabs[index].glassObj.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
                SceneEnv.lstslabs[index].UpdateWorld();
                SceneEnv.lstslabs[index].glassObj.UpdateWorld();
            }

            SceneEnv.lstShields.Clear();
            SceneEnv.lstslabs.Clear();

            // No player or enemy Reset follows here, unlike BackToMenuReset.
            SceneEnv.ResetUpnDownPillars();
        }

        /// <summary>
        /// One fade step per call. Alpha rises by 0.05 until it reaches 1, which takes about 20
        /// calls, then falls by 0.05 back to 0. The draw flag is set on every call so the overlay
        /// is drawn for the whole fade.
        /// </summary>
        public void StartTransitionConditions()
        {
            isDrawTrasitionTexture = true;
            if (!highestReached)
            {
                bgLayerDepth += 0.05f;
                bgcolor = new Color(new Vector4(1, 1, 1, bgLayerDepth));
                if (bgLayerDepth >= 1)
                {
                    // At the peak the direction changes, and isTransition is cleared at that point
                    // rather than when the fade ends.
                    highestReached = true;
                    isTransition = false;
                }
            }
            else
            {
                bgLayerDepth -= 0.05f;
                bgcolor = new Color(new Vector4(1, 1, 1, bgLayerDepth));
                if (bgLayerDepth <= 0)
                {
                    // Clamped to 0 and highestReached reset so the next transition starts by
                    // fading in again.
                    bgLayerDepth = 0;
                    highestReached = false;
                     
                    // Level 0 goes to the script screen first; any other level goes straight to
                    // play.
                    if (SceneEnv.currentLevel == 0)
                    {
                        gameState = GamePlayState.ScriptScreen;
                    }
                    else
                    {
                        gameState = GamePlayState.Run;
                    }
                }
            }
        }

        /// <summary>
        /// Only switches the game to the level-end screen; no fade runs here.
        /// </summary>
        public void EndTransitionConditions()
        {
            gameState = GamePlayState.LevelEndScreen;
        }
    }
}
