/*
 * Holds the shared state of a bridge scene in static fields and runs its logic once per Update
 * call. Update averages slab and avatar health and sizes the HUD bars from those averages. It then
 * shows bought bridges and walks the second and third avatars to new waypoints. It also sinks and
 * removes slabs at zero health and shakes avatars that are under attack. The Draw methods only
 * read the rectangles that Update sizes. ChkCollision and ChkCollisionForShield stop bullets
 * against enemies, slab lists and boundary boxes, and then kill enemies near the point of impact
 * or place a shield there.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using YEngine;
using SynapseGaming.LightingSystem.Core;

namespace CanyonViaduct
{
    /// <summary>
    /// Every member is static, so all callers share one copy of this state. Creating an instance
    /// only re-runs the constructor, which rebuilds the HUD textures and overwrites the shared
    /// rectangles and health values.
    /// </summary>
    class SceneEnv
    {
        /// <summary>
        /// Supplies the view and projection matrices for the flash particles in DrawParticleSystem;
        /// the smoke particles use Engine.camera instead.
        /// </summary>
        public static Camera camera;

        public static SunburnObject terrain;
        /// <summary>
        /// After a bullet hits anything it is hidden and parked at Aim's body position, so Aim must
        /// be assigned before any collision check runs.
        /// </summary>
        public static SunburnObject Aim;
        public static SunburnObject Aim1;

        public static Gun machineGun;
        public static Gun turrentGun;
        public static Gun missileLancher;
        public static Gun holeLauncher;
        public static Gun shieldLauncher;

        public static SunburnObject shelter1;
        public static SunburnObject shelter2;
        public static SunburnObject shelter3;

        /// <summary>
        /// Each shake-up method overwrites the matching civilDir so that it names the offset the
        /// avatar was moved to.
        /// </summary>
        public static CivilianState avatarCivilState;
        public static CivilianState avatarOneCivilState;
        public static CivilianState avatarTwoCivilState;

        /// <summary>
        /// When a fireworks bullet hits an enemy, a slab or a boundary, this system is moved just
        /// above the bullet and set to explode yellow.
        /// </summary>
        public static DPSF.ParticleSystems.ExplosionParticleSystem explosionParticleSystem;

        /// <summary>
        /// The main walkway slabs. Their average health is the skywalk health, a slab whose health
        /// falls to zero or below collapses and is removed, and the last element drives the slab
        /// health bar.
        /// </summary>
        public static List<Slab> lstslabs = new List<Slab>();
        /// <summary>
        /// Bullets are tested against this list and every other slab list, in addition to lstslabs.
        /// </summary>
        public static List<Slab> lstUpSlabs = new List<Slab>();
        public static List<Slab> lstDownSlabs = new List<Slab>();

        public static List<Slab> lstUpSideSlabs1 = new List<Slab>();
        public static List<Slab> lstUpSideSlabs2 = new List<Slab>();
        public static List<Slab> lstUpSideSlabs3 = new List<Slab>();
        public static List<Slab> lstDownSideSlabs1 = new List<Slab>();
        public static List<Slab> lstDownSideSlabs2 = new List<Slab>();
        public static List<Slab> lstDownSideSlabs3 = new List<Slab>();
        /// <summary>
        /// Its elements' positions become the third avatar's walking targets, indexed by the
        /// long-bridge purchase count minus one.
        /// </summary>
        public static List<Slab> lstDownSideSlabs2Ext = new List<Slab>();
        /// <summary>
        /// Its elements' positions become the second avatar's walking targets, indexed by the
        /// small-bridge purchase count.
        /// </summary>
        public static List<Slab> lstUpSideSlabsExt = new List<Slab>();

        /// <summary>
        /// ResetUpnDownPillars stands every pillar in both lists upright again.
        /// </summary>
        public static List<Pillar> lstUpPillars = new List<Pillar>();
        public static List<Pillar> lstDownPillars = new List<Pillar>();

        /// <summary>
        /// UpdateSmallBridges shows the first NoOfSmallBridgesBought entries, so the list must hold
        /// at least that many; lstDownLongBridges follows the same rule with NoOfLongBridgesBought.
        /// </summary>
        public static List<SmallBridge> lstUpSmallBridges = new List<SmallBridge>();
        public static List<SmallBridge> lstDownLongBridges = new List<SmallBridge>();

        public static List<Tower> lstUpTowers = new List<Tower>();
        public static List<Tower> lstDownTowers = new List<Tower>();
        public static List<Tower> lstBridgeTowers = new List<Tower>();

        /// <summary>
        /// Enemies tested against bullets; kills mark them Dead, and any avatar death hides all of
        /// them.
        /// </summary>
        public static List<Enemy> lstEnemies = new List<Enemy>();

        public static int NoofEnemyshots = 0;
        public static int Score = 0;
        public static int enemiesTobeKilled = 20;
        public static int totalEnemiesAlive = 20;

        /// <summary>
        /// Purchase counts that decide how many bridges are shown and which waypoint the matching
        /// avatar walks to next.
        /// </summary>
        public static int NoOfSmallBridgesBought = 0;
        public static int NoOfLongBridgesBought = 0;
        public static int NoOfBridgeTowersBought = 0;

        /// <summary>
        /// Hold the purchase count at the moment the avatar last arrived; a new target is picked
        /// only while the count bought is ahead of these.
        /// </summary>
        public static int smallBridgesMoved = 0;
        public static int longBridgesMoved = 0;

        public static int currentLevel = 0;

        public static SunburnObject Avatar;
        public static SunburnObject AvatarOne;
        public static SunburnObject AvatarTwo;

        /// <summary>
        /// The same point as the starting value of avatarTwoTarget.
        /// </summary>
        public static Vector3 avatarTwoDefaultStartPosition = new Vector3(-350.0f, 1000.0f, 125);

        /// <summary>
        /// Set when a walking target is chosen and cleared on arrival. While one is set, its Move
        /// method steps the avatar and its target-picking method leaves the target alone.
        /// </summary>
        public static bool avatarOneTargetSet = false;
        public static bool avatarTwoTargetSet = false;

        /// <summary>
        /// Starts equal to avatarOneStartingPostion, so a shake-up before any walk jitters the
        /// avatar around its start.
        /// </summary>
        public static Vector3 avatarOneTarget = new Vector3(150, 1000, 375);
        public static Vector3 avatarTwoTarget = new Vector3(-350.0f, 1000.0f, 125);

        /// <summary>
        /// Three points on the y = 1000 plane, the height also used for avatar positions and for
        /// bullet strike points.
        /// </summary>
        public static Vector3[] targetPositions = new Vector3[]
        {
            new Vector3(0,1000,1025),
            new Vector3(25,1000,1050),
            new Vector3(-25,1000,1050)
        };

        public static Rectangle gunAmmunitionTexRec = new Rectangle(200, 90, 50, 100);

        public static Texture2D healthTex;
        public static Texture2D healthBak;

        public static Texture2D skywalkHealthTex;
        public static Texture2D skywalkHealthBakTex;

        public static Texture2D healthOneTex;
        public static Texture2D healthOneBak;

        public static Texture2D healthTwoTex;
        public static Texture2D healthTwoBak;

        /// <summary>
        /// Foreground and background bars start at the same rectangle. Update changes only the
        /// foreground height, so the background keeps its full 80-pixel height behind it.
        /// </summary>
        public static Rectangle healthRect = new Rectangle(1030, 90, 20, 80);
        public static Rectangle healthBakRect = new Rectangle(1030, 90, 20, 80);

        public static Rectangle healthOneRect = new Rectangle(1060, 90, 20, 80);
        public static Rectangle healthOneBakRect = new Rectangle(1060, 90, 20, 80);

        public static Rectangle healthTwoRect = new Rectangle(1090, 90, 20, 80);
        public static Rectangle healthTwoBakRect = new Rectangle(1090, 90, 20, 80);

        public static Rectangle avaTexRec = new Rectangle(980, 90, 50, 80);
        public static Rectangle avaOneTexRec = new Rectangle(980, 320, 50, 80);
        public static Rectangle avaTwoTexRec = new Rectangle(980, 440, 50, 80);

        public static Rectangle skywalkTexRec = new Rectangle(980, 210, 50, 80);
        public static Rectangle skywalkHealthRect = new Rectangle(1030, 210, 20, 80);
        public static Rectangle skywalkHealthBackRect = new Rectangle(1030, 210, 20, 80);

        /// <summary>
        /// UpdateSlabHealth moves both rectangles and sets the foreground width from the last
        /// slab's health.
        /// </summary>
        public static Rectangle slabHealthRect = new Rectangle(1000, 310, 50, 10);
        public static Rectangle slabHealthBackRect = new Rectangle(1000, 310, 50, 10);

        /// <summary>
        /// Avatar health is full at 100. The bar height formula assumes this range, and any value
        /// of zero or below counts as dead.
        /// </summary>
        public static float avatarHealth = 100.0f;
        public static float avatarOneHealth = 100.0f;
        public static float avatarTwoHealth = 100.0f;

        public static Rectangle zombiesTexRect = new Rectangle(200, 500, 100, 100);
        public static Texture2D zombiesCountTex;

        public static Vector2 HealthPosition = new Vector2(1030, 90);

        public static Vector2 HealthPositionOne = new Vector2(1060, 90);

        public static Vector2 HealthPositionTwo = new Vector2(1090, 90);

        public static Vector2 SkyWalkHealthPosition = new Vector2(1030, 210);

        /// <summary>
        /// UpdateSlabHealth places both slab-bar rectangles relative to this anchor.
        /// </summary>
        public static Vector2 SlabHealthPosition = new Vector2(1000, 150);

        /// <summary>
        /// Centre point of the main avatar's shake-up: each shake puts the avatar here or 7 units
        /// away along X or Z.
        /// </summary>
        public static Vector3 avatar_TargetPos = new Vector3(0, 1000, 1060);

        public static bool moveAvatar = false;
        public static bool avatarMoved = false;

        /// <summary>
        /// ChkCollisionForShield places a shield only while isShieldPlaced is false, then sets it
        /// true and clears isShieldFired.
        /// </summary>
        public static bool isShieldFired = false;
        public static bool isShieldPlaced = true;

        public static int currSlabIndex = 0;
        public static int prevSlabIndex = 0;

        public static int noOfShields = 0;

        public static Slab currentSlab = null;

        public static Vector3 avatarOneStartingPostion = new Vector3(150, 1000, 375);

        public static BoundingSphere bSphere = new BoundingSphere(new Vector3(0, 1000, 400), 1000);

        /// <summary>
        /// A bullet lying fully inside one of these boxes is stopped; nothing in this class adds to
        /// the list.
        /// </summary>
        public static List<BoundingBox> lstBoundingBoxes = new List<BoundingBox>();

        /// <summary>
        /// Shield pool: a landing shield shot reuses the first shield that is hidden.
        /// </summary>
        public static List<Shiled> lstShields = new List<Shiled>();

        /// <summary>
        /// Where the last stopped bullet hit, with its height forced to 1000; enemy kill radii are
        /// measured from this point.
        /// </summary>
        public static Vector3 pointOfBulletStrike;

        /// <summary>
        /// Decides how many avatars count in the death, arrival and average-health checks: one on
        /// Easy, two on Expert, three on Killer.
        /// </summary>
        public static GameTheme gameTheme = GameTheme.Easy;

        public static bool verifyAvatarsToDrawOrNot = false;

        /// <summary>
        /// Average slab health; it keeps its last value when lstslabs is empty.
        /// </summary>
        public static float SkyWalkHealth = 0.0f;

        /// <summary>
        /// While one of these is set, its timer is polled on each Update call to allow a shake-up.
        /// </summary>
        public static bool IsAvatarUnderAttack = false;
        public static bool IsAvatarOneUnderAttack = false;
        public static bool IsAvatarTwoUnderAttack = false;

        /// <summary>
        /// Set when the shake-up timer fires, and consumed by Update later in the same call.
        /// </summary>
        public static bool IsAvatarShakeUpCan = false;
        public static bool IsAvatarOneShakeUpCan = false;
        public static bool IsAvatarTwoShakeUpCan = false;

        /// <summary>
        /// Set after a shake-up so that Update flags every enemy for its shake-up adjustment;
        /// cleared straight after.
        /// </summary>
        public static bool IsAvatarShakeUpHappened = false;
        public static bool IsAvatarOneShakeUpHappened = false;
        public static bool IsAvatarTwoShakeUpHappened = false;

        /// <summary>
        /// Shake-up timers; Update polls each one with 2 and clears its timeFlagStart after each
        /// shake.
        /// </summary>
        public static CheckTime avatarShakeUpTC = new CheckTime();
        public static CheckTime avatarOneShakeUpTC = new CheckTime();
        public static CheckTime avatarTwoShakeUpTC = new CheckTime();

        public static bool showScore = false;
        public static bool showScoreUp = false;
        public static bool ShowScoreDown = false;

        public static float showScoreScale = 0.5f;

        public static string scoreString = "";

        public static bool scorePlusAdded = false;

        public static Vector2 scorePosition = Vector2.Zero;
        public static Vector3 score3DPostion = Vector3.Zero;

        public static int NoShoppingScreensPresent = 0;

        /// <summary>
        /// Set once the avatar comes within 1 unit of its final destination; nothing in this class
        /// sets them back to false.
        /// </summary>
        public static bool AvatarReachedFinalDestination = false;
        public static bool AvatarOneReachedFinalDestination = false;
        public static bool AvatarTwoReachedFinalDestination = false;

        public static bool AllAvatarsReachedFD = false;

        public static bool AllWeaponsAmmoDone = false;

        /// <summary>
        /// Final destinations checked by the CheckAvatar...ReachedFD methods. The second and third
        /// avatars also walk straight to theirs once enough bridges have been bought.
        /// </summary>
        public static Vector3 avatarFDVec = new Vector3(0, 1000, -475);
        public static Vector3 avatarOneFDVec = new Vector3(150, 1000, -475);
        public static Vector3 avatarTwoFDVec = new Vector3(-350.0f, 1000.0f, 1075);

        public static bool CanCollapseTheBridge = false;
        /// <summary>
        /// IsLevelBridgeCollapseCanStart lets Update collapse zero-health slabs one at a time; once
        /// none is left, Update sets IsLevelBridgeCollapseHappened.
        /// </summary>
        public static bool IsLevelBridgeCollapseHappened = false;

        public static bool IsLevelBridgeCollapseCanStart = false;

        /// <summary>
        /// Snapshot taken at the start of a level; RestoreAvatarsPreviousLevelHealth copies the
        /// three health values back from it.
        /// </summary>
        public static int LevelStartingScore = 0;
        public static int LevelStartingAmmo0 = 0;
        public static int LevelStartingAmmo1 = 0;
        public static bool LevelStartingW1Purchased = false;

        public static float LevelStartingHealth0 = 0.0f;
        public static float LevelStartingHealth1 = 0.0f;
        public static float LevelStartingHealth2 = 0.0f;

        public static CheckTime AmmoOverCT = new CheckTime();

        /// <summary>
        /// Thirteen parameter sets, each built from two vectors.
        /// </summary>
        public static List<BoundingBoxParameters> lstBoundingBoxParams = new List<BoundingBoxParameters>()
        {
            new BoundingBoxParameters(new Vector3(16.233f, 1002.146f, -960.018f), new Vector3(1100, 10, 1000)),
            new BoundingBoxParameters(new Vector3(16.211f, 1002.146f, 1522.378f), new Vector3(1100, 10, 1050)),
            new BoundingBoxParameters(new Vector3(-1913.971f, 920.146f, 2396.24f), new Vector3(2850, 10, 2800)),
            new BoundingBoxParameters(new Vector3(2215.269f, 910.146f, 2396.24f), new Vector3(3300, 10, 2800)),
            new BoundingBoxParameters(new Vector3(2215.37f, 1002.146f, -1964.789f), new Vector3(3250, 10, 2950)),
            new BoundingBoxParameters(new Vector3(-1915.361f, 1002.146f, -1964.79f), new Vector3(2900, 10, 2970)),
            new BoundingBoxParameters(new Vector3(23.099f, 1002.146f, -2454.591f), new Vector3(1100, 10, 2000)),
            new BoundingBoxParameters(new Vector3(23.099f, 920, 2936.254f), new Vector3(1100, 10, 1800)),
            new BoundingBoxParameters(new Vector3(242.677f, 304.517f, -465.271f), new Vector3(7400, 1400, 10)),
            new BoundingBoxParameters(new Vector3(254.904f, 281.911f, 996.377f), new Vector3(7400, 1400, 10)),
            new BoundingBoxParameters(new Vector3(7215.134f, 1002.146f, -347.177f), new Vector3(6600, 10, 7800)),
            new BoundingBoxParameters(new Vector3(-6683.523f, 1002.146f, -222.765f), new Vector3(6600, 10, 7800)),
            new BoundingBoxParameters(new Vector3(254.9f, -420, 257), new Vector3(6600, 10, 7800))
        };

        public static bool IsAnyAvatarDied = false;

        /// <summary>
        /// Must be assigned before Update or DrawParticleSystem runs, because both call into it
        /// directly.
        /// </summary>
        public static DPSF.ParticleSystems.ExplosionFlashParticleSystem FlashParticleSystem = null;

        /// <summary>
        /// CollapseSlab switches on automatic emission, and Update switches it off whenever
        /// smokePartTC fires with 1, so smoke comes in bursts while slabs fall.
        /// </summary>
        public static GasFallParticleSystem SmokeParticleSystem;

        public static CheckTime smokePartTC = new CheckTime();

        public static bool IsLevelFailHappened = false;

        public static string LevelEndFailMessage = "";

        /// <summary>
        /// The last random pick made by each shake-up method; only values 0 to 4 move an avatar.
        /// </summary>
        public static int randomShakeUpDir;
        public static int randomShakeUpOneDir;
        public static int randomShakeUpTwoDir;

        /// <summary>
        /// Starts the end-of-level gun turn. LevelOneFinishScene clears it and sets
        /// IsLevel1FinishSceneDone after 300 steps.
        /// </summary>
        public static bool IsLevel1FinishSceneToStart = false;

        public static bool IsLevel1FinishSceneDone = false;

        public static float angleToRotate = 0.0f;

        public static int angleToRotationCounter = 0;

        public static bool level1FinishSceneStarted = false;

        /// <summary>
        /// Sinks slab SlabNumberToBeSlid on each Update call; SlideSlab clears the flag once
        /// counterForSliding reaches 10.
        /// </summary>
        public static bool slideTheSlab = false;

        public static int SlabNumberToBeSlid = 0;

        public static int counterForSliding = 0;

        /// <summary>
        /// Flips on every collapse step, so the collapse sound alternates between the two explosion
        /// sounds.
        /// </summary>
        public static bool explosionSound2play = true;

        /// <summary>
        /// Running sums that are rebuilt from zero on every call of the health calculations.
        /// </summary>
        public static float totalHelath = 0.0f;
        public static float totalAvatarsHealth = 0.0f;

        public static BoundingSphere bulletBS = new BoundingSphere();

        /// <summary>
        /// The last random sound pick made by KillOneZombie.
        /// </summary>
        public static int randomZombieSound;

        /// <summary>
        /// Rebuilds the HUD. It makes green foreground and white background textures with
        /// Util.DrawRectangle, resets each bar rectangle to its starting place and size, and
        /// refills the three avatar health values to 100.
        /// </summary>
        public SceneEnv(GameScreen screen)
        {
            healthTex = Util.DrawRectangle(Color.Green);
            healthOneTex = Util.DrawRectangle(Color.Green);
            healthTwoTex = Util.DrawRectangle(Color.Green);

            healthRect.Height = 20;
            healthBakRect.Height = 25;
            healthBakRect.Width = 55;

            healthTex = Util.DrawRectangle(Color.Green);
            healthBak = Util.DrawRectangle(Color.White);

            // Chained assignment gives each foreground and background pair the same 20 by 80
            // rectangle, at x 1030, 1060 and 1090, 30 pixels apart.
            healthRect = healthBakRect = new Rectangle(1030, 90, 20, 80);
            healthOneRect = healthOneBakRect = new Rectangle(1060, 90, 20, 80);
            healthTwoRect = healthTwoBakRect = new Rectangle(1090, 90, 20, 80);

            avaTexRec = new Rectangle(980, 90, 50, 80);
            avaOneTexRec = new Rectangle(980, 320, 50, 80);
            avaTwoTexRec = new Rectangle(980, 440, 50, 80);

            skywalkTexRec = new Rectangle(980, 210, 50, 80);
            skywalkHealthBackRect = skywalkHealthRect = new Rectangle(1030, 210, 20, 80);

            slabHealthBackRect = slabHealthRect = new Rectangle(1000, 310, 50, 10);

            avatarHealth = 100.0f;
            avatarOneHealth = 100.0f;
            avatarTwoHealth = 100.0f;

            skywalkHealthTex = Util.DrawRectangle(Color.Green);
            skywalkHealthBakTex = Util.DrawRectangle(Color.White);

            healthOneTex = Util.DrawRectangle(Color.Green);
            healthOneBak = Util.DrawRectangle(Color.White);

            healthTwoTex = Util.DrawRectangle(Color.Green);
            healthTwoBak = Util.DrawRectangle(Color.White);
        }

        /// <summary>
        /// Runs the scene logic in a fixed order. Health averages are computed before bars are
        /// sized from them, targets are picked before avatars step toward them, and arrival flags
        /// are refreshed before the all-arrived result is stored.
        /// </summary>
        public static void Update()
        {
            CalculateSkyWalkHealth();
            CalculateAvatarsHealth();

            UpdateHealth(0, 80, 20);
            UpdateHealthOne(0, 80, 20);
            UpdateHealthTwo(0, 80, 20);
            UpdateSkyWalkHealth(0, 80, 20);
            UpdateSmallBridges();
            UpdateLongBridges();

            CheckAvatarOneTargetUpdated();
            CheckAvatarTwoTargetUpdated();
            MoveAvatarOne();
            MoveAvatarTwo();
            SlideSlab();

            CheckAvatarReachedFD();
            CheckAvatarOneReachedFD();
            CheckAvatarTwoReachedFD();
            AllAvatarsReachedFD = CheckAvatarsReachedFinalDestination();
            AllWeaponsAmmoDone = ReturnIfAmmoIsDone();

            // While collapse is allowed, the highest-index slab at zero health is marked and
            // lowered one step per call. CollapseSlab removes it after 100 steps, and the next
            // zero-health slab then takes its turn. With no zero-health slab left, the collapse
            // counts as finished.
            if(IsLevelBridgeCollapseCanStart)
            {
                if (ReturnTheSlabWithZeroHealth() < 0)
                    IsLevelBridgeCollapseHappened = true;
                else
                {
                    lstslabs[ReturnTheSlabWithZeroHealth()].collapseSlab = true;
                    CollapseSlab( ReturnTheSlabWithZeroHealth());
                }
            }

            // While any counted avatar is dead, every enemy is stopped, hidden and has its world
            // transform refreshed on each call.
            IsAnyAvatarDied = ReturnIfAnyAvatarIsDead();

            if(IsAnyAvatarDied)
            {
                for (int e = 0; e < lstEnemies.Count; e++)
                {
                    lstEnemies[e].state = EnemyState.None; ;
                    lstEnemies[e].body.AnimationSceneObject.Visibility = ObjectVisibility.None;
                    lstEnemies[e].UpDateWorld();
                }
            }

            if(IsLevel1FinishSceneToStart)
            {
                LevelOneFinishScene();
            }

            // A shake-up needs three things: the avatar under attack, its timer firing with 2, and
            // the avatar not yet at its final destination.
            if(IsAvatarUnderAttack)
            {
                if(avatarShakeUpTC.CheckTimeCounter(2f))
                {
                    if (!AvatarReachedFinalDestination)
                        IsAvatarShakeUpCan = true;
                }
            }

            // The shake, the timer flag reset and the flag changes all happen in one call, and the
            // happened flag is used in the block below in the same call.
            if(IsAvatarUnderAttack && IsAvatarShakeUpCan)
            {
                ShakeUpAvatar();
                avatarShakeUpTC.timeFlagStart = false;
                IsAvatarShakeUpCan = false;
                IsAvatarShakeUpHappened = true;
            }

            // A shake-up of any avatar sets the adjustment flag on every enemy in the list.
            if(IsAvatarShakeUpHappened)
            {
                for (int e = 0; e < lstEnemies.Count; e++)
                {
                    lstEnemies[e].shakeUpAdjustmentStarted = true;
                }
                IsAvatarShakeUpHappened = false;
            }

            // The same timer, shake and enemy-flag sequence as above, for the second avatar.
            if(IsAvatarOneUnderAttack)
            {
                if(avatarOneShakeUpTC.CheckTimeCounter(2f))
                {
                    if (!AvatarOneReachedFinalDestination)
                        IsAvatarOneShakeUpCan = true;
                }
            }

            if(IsAvatarOneUnderAttack && IsAvatarOneShakeUpCan)
            {
                ShakeUpAvatarOne();
                avatarOneShakeUpTC.timeFlagStart = false;
                IsAvatarOneShakeUpCan = false;
                IsAvatarOneShakeUpHappened = true;
            }
            if (IsAvatarOneShakeUpHappened)
            {
                for (int e = 0; e < lstEnemies.Count; e++)
                {
                    lstEnemies[e].shakeUpAdjustmentStarted = true;
                }
                IsAvatarOneShakeUpHappened = false;
            }


            // The same sequence again, for the third avatar.
            if (IsAvatarTwoUnderAttack)
            {
                if (avatarTwoShakeUpTC.CheckTimeCounter(2f))
                {
                    if(!AvatarTwoReachedFinalDestination)
                        IsAvatarTwoShakeUpCan = true;
                }
            }

            if(IsAvatarTwoUnderAttack && IsAvatarTwoShakeUpCan)
            {
                ShakeUpAvatarTwo();
                avatarTwoShakeUpTC.timeFlagStart = false;
                IsAvatarTwoShakeUpCan = false;
                IsAvatarTwoShakeUpHappened = true;
            }
            if (IsAvatarTwoShakeUpHappened)
            {
                for (int e = 0; e < lstEnemies.Count; e++)
                {
                    lstEnemies[e].shakeUpAdjustmentStarted = true;
                }
                IsAvatarTwoShakeUpHappened = false;
            }

            // Turns automatic smoke emission off at each firing of the 1 timer; CollapseSlab turns
            // it back on for the next step.
            if (smokePartTC.CheckTimeCounter(1))
            {
                if (SmokeParticleSystem.Emitter.EmitParticlesAutomatically == true)
                    SmokeParticleSystem.Emitter.EmitParticlesAutomatically = false;
            }

            // Both particle systems advance by the elapsed game time in seconds.
            FlashParticleSystem.Update((float)Engine.GameTime.ElapsedGameTime.TotalSeconds);
            SmokeParticleSystem.Update((float)Engine.GameTime.ElapsedGameTime.TotalSeconds);
        }

        /// <summary>
        /// Snaps the main avatar to avatar_TargetPos, or 7 units away from it along X or Z, and
        /// sets the matching direction. A random value outside 0 to 4 matches no case, so the
        /// position stays but the world transform is still refreshed.
        /// </summary>
        public static void ShakeUpAvatar()
        {
            randomShakeUpDir = RandomVarClass.GetRandomInt(0, 5);
            
            switch(randomShakeUpDir)
            {
                case 0:
                    {
                        Avatar.body.Position = avatar_TargetPos;
                        avatarCivilState.civilDir = CivilianDir.Center;
                        break;
                    }
                case 1:
                    {
                        Avatar.body.Position = avatar_TargetPos + new Vector3(7, 0, 0);
                        avatarCivilState.civilDir = CivilianDir.East;
                        break;
                    }
                case 2:
                    {
                        Avatar.body.Position = avatar_TargetPos + new Vector3(-7, 0, 0);
                        avatarCivilState.civilDir = CivilianDir.West;
                        break;
                    }
                case 3:
                    {
                        Avatar.body.Position = avatar_TargetPos + new Vector3(0, 0, 7);
                        avatarCivilState.civilDir = CivilianDir.North;
                        break;
                    }
                case 4:
                    {
                        Avatar.body.Position = avatar_TargetPos + new Vector3(0, 0, -7);
                        avatarCivilState.civilDir = CivilianDir.South;
                        break;
                    }
            }
            Avatar.UpdateWorld();
        }

        /// <summary>
        /// Follows the pattern of ShakeUpAvatar, centred on avatarOneTarget, with every offset
        /// along Z: East and West move by plus and minus 5, North and South by plus and minus 7.
        /// The centre is the current walking target, so a shake during a walk moves the avatar
        /// relative to that target rather than to where it stands.
        /// </summary>
        public static void ShakeUpAvatarOne()
        {
            randomShakeUpOneDir = RandomVarClass.GetRandomInt(0, 5);

            switch (randomShakeUpOneDir)
            {
                case 0:
                    {
                        AvatarOne.body.Position = avatarOneTarget;
                        avatarOneCivilState.civilDir = CivilianDir.Center;
                        break;
                    }
                case 1:
                    {
                        AvatarOne.body.Position = avatarOneTarget + new Vector3(0, 0, 5);
                        avatarOneCivilState.civilDir = CivilianDir.East;
                        break;
                    }
                case 2:
                    {
                        AvatarOne.body.Position = avatarOneTarget + new Vector3(0, 0, -5);
                        avatarOneCivilState.civilDir = CivilianDir.West;
                        break;
                    }
                case 3:
                    {
                        AvatarOne.body.Position = avatarOneTarget + new Vector3(0, 0, 7);
                        avatarOneCivilState.civilDir = CivilianDir.North;
                        break;
                    }
                case 4:
                    {
                        AvatarOne.body.Position = avatarOneTarget + new Vector3(0, 0, -7);
                        avatarOneCivilState.civilDir = CivilianDir.South;
                        break;
                    }
            }
            AvatarOne.UpdateWorld();
        }

        /// <summary>
        /// Mirrors ShakeUpAvatarOne, centred on avatarTwoTarget and using the same Z offsets.
        /// </summary>
        public static void ShakeUpAvatarTwo()
        {
            randomShakeUpTwoDir = RandomVarClass.GetRandomInt(0, 5);

            switch (randomShakeUpTwoDir)
            {
                case 0:
                    {
                        AvatarTwo.body.Position = avatarTwoTarget;
                        avatarTwoCivilState.civilDir = CivilianDir.Center;
                        break;
                    }
                case 1:
                    {
                        AvatarTwo.body.Position = avatarTwoTarget + new Vector3(0, 0, 5);
                        avatarTwoCivilState.civilDir = CivilianDir.East;
                        break;
                    }
                case 2:
                    {
                        AvatarTwo.body.Position = avatarTwoTarget + new Vector3(0, 0, -5);
                        avatarTwoCivilState.civilDir = CivilianDir.West;
                        break;
                    }
                case 3:
                    {
                        AvatarTwo.body.Position = avatarTwoTarget + new Vector3(0, 0, 7);
                        avatarTwoCivilState.civilDir = CivilianDir.North;
                        break;
                    }
                case 4:
                    {
                        AvatarTwo.body.Position = avatarTwoTarget + new Vector3(0, 0, -7);
                        avatarTwoCivilState.civilDir = CivilianDir.South;
                        break;
                    }
            }
            AvatarTwo.UpdateWorld();
        }

        /// <summary>
        /// Each call turns the current gun and its aim by 0.005 about Y. After 300 calls, 1.5 in
        /// total, it clears the start flag, marks the scene done and resets the counter for the
        /// next use.
        /// </summary>
        public static void LevelOneFinishScene()
        {
            if(level1FinishSceneStarted == false)
            {
                level1FinishSceneStarted = true;
            }
            if(IsLevel1FinishSceneToStart)
            {
                angleToRotate = 0.005f;
                angleToRotationCounter++;

                Player.currentGun.body.EulerRotation += new Vector3(0, angleToRotate,0);
                Player.currentGun.Aim.body.EulerRotation += new Vector3(0, angleToRotate,0);

                if (angleToRotationCounter >= 300)
                {
                    IsLevel1FinishSceneToStart = false;
                    IsLevel1FinishSceneDone = true;
                    angleToRotationCounter = 0;
                }
            }
        }
        /// <summary>
        /// Returns true when the first weapon has no bullets left, or, with two or more weapons,
        /// when the first two both have none; weapons past the second are not checked. At least one
        /// weapon must be in the list.
        /// </summary>
        public static bool ReturnIfAmmoIsDone()
        {
            if (Player.lstAvailableWeapons.Count <= 1)
            {
                if (Player.lstAvailableWeapons[0].totalbullets <= 0)
                    return true;
            }
            else
            {
                if(Player.lstAvailableWeapons[0].totalbullets <= 0
                        && Player.lstAvailableWeapons[1].totalbullets <= 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Counts only the avatars in play for the difficulty: health of zero or below for the main
        /// avatar on Easy, for either of two on Expert, or for any of three on Killer, means a
        /// death.
        /// </summary>
        public static bool ReturnIfAnyAvatarIsDead()
        {
            if(gameTheme == GameTheme.Easy)
            {
                if(avatarHealth <= 0.0f)
                    return true;
            }
            else if(gameTheme == GameTheme.Expert)
            {
                if(avatarHealth <= 0.0f || avatarOneHealth <= 0.0f)
                    return true;
            }
            else if(gameTheme == GameTheme.Killer)
            {
                if (avatarHealth <= 0.0f || avatarOneHealth <= 0.0f || avatarTwoHealth <= 0.0f)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Stands every pillar in both lists upright again. Each one gets a Z rotation of 1.57, its
        /// movement stopped and the Standing state, and its world transform is refreshed so the
        /// change shows.
        /// </summary>
        public static void ResetUpnDownPillars()
        {
            for (int e = 0; e < lstUpPillars.Count; e++)
            {
                lstUpPillars[e].body.EulerRotation = new Vector3(0, 0, 1.57f);
                lstUpPillars[e].movePillar = false;
                lstUpPillars[e].pillarState = PillarState.Standing;
                lstUpPillars[e].UpdateWorld();
            }
            for (int e = 0; e < lstDownPillars.Count; e++)
            {
                lstDownPillars[e].body.EulerRotation = new Vector3(0, 0, 1.57f);
                lstDownPillars[e].movePillar = false;
                lstDownPillars[e].pillarState = PillarState.Standing;
                lstDownPillars[e].UpdateWorld();
            }
        }

        public static void RestoreAvatarsHealth()
        {
            avatarHealth = 100.0f;
            avatarOneHealth = 100.0f;
            avatarTwoHealth = 100.0f;
        }

        /// <summary>
        /// Copies the level-start snapshot back, so LevelStartingHealth0 to 2 must be filled first;
        /// otherwise their initial 0 makes every avatar count as dead.
        /// </summary>
        public static void RestoreAvatarsPreviousLevelHealth()
        {
            avatarHealth = LevelStartingHealth0;
            avatarOneHealth = LevelStartingHealth1;
            avatarTwoHealth = LevelStartingHealth2;
        }

        /// <summary>
        /// Scans from the end and returns the highest index whose health is zero or below, or -1
        /// when none is. For example, healths 100, 0, 30, 0 give 3.
        /// </summary>
        public static int ReturnTheSlabWithZeroHealth()
        {
            for (int e = lstslabs.Count-1; e >=0; e--)
            {
                if (lstslabs[e].SlabHealth <= 0.0f)
                {
                    return e;
                }
            }
            return -1;
        }

        /// <summary>
        /// Uses the same avatar counts per difficulty as ReturnIfAnyAvatarIsDead: every counted
        /// avatar must have arrived.
        /// </summary>
        public static bool CheckAvatarsReachedFinalDestination()
        {
            if(gameTheme == GameTheme.Easy)
            {
                if(AvatarReachedFinalDestination)
                {
                    return true;
                }
            }
            else if(gameTheme == GameTheme.Expert)
            {
                if (AvatarReachedFinalDestination && AvatarOneReachedFinalDestination)
                {
                    return true;
                }
            }
            else if(gameTheme == GameTheme.Killer)
            {
                if (AvatarReachedFinalDestination && AvatarOneReachedFinalDestination && AvatarTwoReachedFinalDestination)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Latches arrival within 1 unit. The main avatar is checked on every difficulty.
        /// </summary>
        public static void CheckAvatarReachedFD()
        {
            if(Vector3.Distance(avatarFDVec,Avatar.body.Position) <= 1)
            {
                AvatarReachedFinalDestination = true;
            }
        }

        /// <summary>
        /// Checked only on Expert and Killer, the difficulties on which this avatar counts.
        /// MoveAvatarOne's final snap puts it exactly on its target, so a target equal to
        /// avatarOneFDVec trips this check.
        /// </summary>
        public static void CheckAvatarOneReachedFD()
        {
            if (gameTheme == GameTheme.Expert || gameTheme == GameTheme.Killer)
            {
                if (Vector3.Distance(avatarOneFDVec, AvatarOne.body.Position) <= 1)
                {
                    AvatarOneReachedFinalDestination = true;
                }
            }
        }

        /// <summary>
        /// Checked only on Killer, the one difficulty on which the third avatar counts.
        /// </summary>
        public static void CheckAvatarTwoReachedFD()
        {
            if (gameTheme == GameTheme.Killer)
            {
                if (Vector3.Distance(avatarTwoFDVec, AvatarTwo.body.Position) <= 1)
                {
                    AvatarTwoReachedFinalDestination = true;
                }
            }
        }

        /// <summary>
        /// Passes (Count - 1) - index to each slab's own collapse timer, so the last slab gets 0
        /// and the first gets the largest value. With 4 slabs, index 0 gets 3, which staggers the
        /// falls from the far end back.
        /// </summary>
        public static void CollapseBridge()
        {
            int index = 0;
            // Walking downward keeps the loop safe when CollapseSlab removes a slab, because
            // RemoveAt shifts only the elements after the removed index, which have already been
            // visited.
            for(index = lstslabs.Count - 1; index >= 0; index--)
            {
                if (lstslabs[index].bridgeCollapseTime.CheckTimeCounter((lstslabs.Count-1) - index))
                {
                    lstslabs[index].collapseSlab = true;
                    CollapseSlab(index);
                }
            }
        }

        /// <summary>
        /// While sliding, each call lowers the chosen slab by 0.3 and its glass by 0.1. Over the 10
        /// calls before the flag clears, that is 3 units for the slab and 1 unit for the glass.
        /// </summary>
        public static void SlideSlab()
        {
            if(slideTheSlab)
            {
                counterForSliding++;
                // The sound starts only when another sound name is current, so it is not restarted
                // on every slide step.
                if(Engine.GameSound.SoundName != "explosion_sound_2")
                {
                    Engine.GameSound.SoundName = "explosion_sound_2";
                    Engine.GameSound.PlaySound();
                }

                lstslabs[SlabNumberToBeSlid].body.Position -= new Vector3(0, 0.3f, 0);
                lstslabs[SlabNumberToBeSlid].glassObj.body.Position -= new Vector3(0, 0.1f, 0);

                lstslabs[SlabNumberToBeSlid].UpdateWorld();
                lstslabs[SlabNumberToBeSlid].glassObj.UpdateWorld();
            }

            // The counter rises only while sliding, so this reset fires only at the end of a
            // slide.
            if (counterForSliding >= 10)
            {
                counterForSliding = 0;
                slideTheSlab = false;
            }
        }

        /// <summary>
        /// Moves one marked slab one step along its fall and removes it after 100 steps. The slab
        /// must have collapseSlab set for it to move. The index must be valid on entry, and is no
        /// longer valid once the slab has been removed.
        /// </summary>
        public static void CollapseSlab(int slabNumToCollapse)
        {
            if (lstslabs[slabNumToCollapse].collapseSlab == true)
            {
                lstslabs[slabNumToCollapse].counterForFalling++;
                // The two explosion sounds alternate through the flag flip even when no new sound
                // starts because a cue is still playing.
                if(explosionSound2play == true)
                {
                    if(Engine.GameSound.cue.IsPlaying == false)
                    {
                        Engine.GameSound.SoundName = "explosion_sound_2";
                        Engine.GameSound.PlaySound();
                    }

                    explosionSound2play = false;
                }
                else
                {
                    if (Engine.GameSound.cue.IsPlaying == false)
                    {
                        Engine.GameSound.SoundName = "explosion_sound_3";
                        Engine.GameSound.PlaySound();
                    }
                    explosionSound2play = true;
                }


                // Starts a burst of 5 smoke particles at the slab's position only when emission is
                // off, so the burst is not re-placed on every step.
                if (SmokeParticleSystem.Emitter.EmitParticlesAutomatically != true)
                {
                    SmokeParticleSystem.Emitter.EmitParticlesAutomatically = true;
                    SmokeParticleSystem.Emitter.BurstParticles = 5;
                    SmokeParticleSystem.Emitter.PositionData.Position = lstslabs[slabNumToCollapse].body.Position;
                    SmokeParticleSystem.CameraPosition = Engine.camera.Position;
                }


                if (lstslabs[slabNumToCollapse].isUnderCollapse == false)
                {
                    lstslabs[slabNumToCollapse].isUnderCollapse = true;
                }

                // Each step lowers the slab and its glass together by 0.4 in Y and 0.55 in Z and
                // tilts both by 0.005 about X, keeping the glass aligned with the slab.
                lstslabs[slabNumToCollapse].body.Position -= new Vector3(0, 0.4f, 0.55f);
                lstslabs[slabNumToCollapse].glassObj.body.Position -= new Vector3(0, 0.4f, 0.55f);

                lstslabs[slabNumToCollapse].body.EulerRotation -= new Vector3(0.005f, 0, 0);
                lstslabs[slabNumToCollapse].glassObj.body.EulerRotation -= new Vector3(0.005f, 0, 0);

                lstslabs[slabNumToCollapse].UpdateWorld();
                lstslabs[slabNumToCollapse].glassObj.UpdateWorld();
            }
            // This check runs outside the falling branch. The counter reaches 100 on the 100th
            // step, after 40 units of drop, 55 along Z and 0.5 of tilt. The slab and its glass are
            // then hidden, their flags and counter are reset, the slab is removed, and the slab
            // count on the third machine item is lowered by one.
            if (lstslabs[slabNumToCollapse].counterForFalling >= 100)
            {
                lstslabs[slabNumToCollapse].sceneObject.Visibility = ObjectVisibility.None;
                lstslabs[slabNumToCollapse].glassObj.sceneObject.Visibility = ObjectVisibility.None;

                lstslabs[slabNumToCollapse].isUnderCollapse = false;
                lstslabs[slabNumToCollapse].collapseSlab = false;

                lstslabs[slabNumToCollapse].counterForFalling = 0;

                lstslabs.RemoveAt(slabNumToCollapse);

                Player.lstMachineItem[2].noOfslabs--;
            }
        }

        /// <summary>
        /// Averages slab health over the slabs still standing. For example, healths 100, 50 and 0
        /// give 150 / 3 = 50. When the list is empty, the division is skipped and the previous
        /// value stays.
        /// </summary>
        public static void CalculateSkyWalkHealth()
        {
            if(lstslabs.Count > 0)
            {
                totalHelath = 0.0f;
                for(int e=0;e<lstslabs.Count;e++)
                {
                    totalHelath = totalHelath + lstslabs[e].SlabHealth;
                }
                SkyWalkHealth = totalHelath / (float)lstslabs.Count;
            }   
        }

        /// <summary>
        /// Averages over the avatars the difficulty counts. On Expert, health 100 and 40 give (100
        /// + 40) / 2 = 70.
        /// </summary>
        public static void CalculateAvatarsHealth()
        {
            totalAvatarsHealth = 0.0f;
            if(gameTheme == GameTheme.Easy)
            {
                totalAvatarsHealth = avatarHealth;
            }
            else if(gameTheme == GameTheme.Expert)
            {
                totalAvatarsHealth = (avatarHealth + avatarOneHealth)/2;
            }
            else if(gameTheme == GameTheme.Killer)
            {
                totalAvatarsHealth = (avatarHealth + avatarOneHealth+avatarTwoHealth)/3;
            }
        }

        /// <summary>
        /// Shows the bought bridges in list order, and only changes those that are currently
        /// hidden.
        /// </summary>
        public static void UpdateSmallBridges()
        {
            for(int e=0;e<NoOfSmallBridgesBought;e++)
            {
                if(lstUpSmallBridges[e].sceneObject.Visibility == ObjectVisibility.None)
                {
                    lstUpSmallBridges[e].sceneObject.Visibility = ObjectVisibility.Rendered;
                }
            }
        }

        public static void UpdateLongBridges()
        {
            for (int e = 0; e < NoOfLongBridgesBought; e++)
            {
                if (lstDownLongBridges[e].sceneObject.Visibility == ObjectVisibility.None)
                {
                    lstDownLongBridges[e].sceneObject.Visibility = ObjectVisibility.Rendered;
                }
            }
        }

        /// <summary>
        /// Picks a new walking target for the second avatar when it has fallen behind the purchase
        /// count and no walk is running. Above 7 purchases the target is the final destination;
        /// otherwise it is lstUpSideSlabsExt at the purchase count, so 3 purchases give element 3.
        /// </summary>
        public static void CheckAvatarOneTargetUpdated()
        {
            if(NoOfSmallBridgesBought > 0)
            {
                if(smallBridgesMoved < NoOfSmallBridgesBought)
                {
                    if(avatarOneTargetSet==false)
                    {
                        if(NoOfSmallBridgesBought > 7)
                        {
                            avatarOneTarget = avatarOneFDVec;
                            avatarOneTargetSet = true;
                        }
                        else
                        {
                            avatarOneTarget = lstUpSideSlabsExt[NoOfSmallBridgesBought].body.Position;
                            avatarOneTargetSet = true;
                        }
                    }
                }    
            }
        }

        /// <summary>
        /// Picks the third avatar's target. Above 5 purchases the target is its final destination;
        /// otherwise it is lstDownSideSlabs2Ext at the count minus one, so 2 purchases give element
        /// 1. The check uses &lt;=, so it still passes when longBridgesMoved equals the purchase
        /// count.
        /// </summary>
        public static void CheckAvatarTwoTargetUpdated()
        {
            if(NoOfLongBridgesBought > 0)
            {
                if(longBridgesMoved<=NoOfLongBridgesBought)
                {
                    if(avatarTwoTargetSet == false)
                    {
                        if (NoOfLongBridgesBought > 5)
                        {
                            avatarTwoTarget = avatarTwoFDVec;
                            avatarTwoTargetSet = true;
                        }
                        else
                        {
                            avatarTwoTarget = lstDownSideSlabs2Ext[NoOfLongBridgesBought - 1].body.Position;
                            avatarTwoTargetSet = true;
                        }
                    }
                    
                }
            }
        }

        /// <summary>
        /// Steps 0.3 toward the target on each call while 1 unit or more away, then snaps onto the
        /// target. A target 10 units away takes 31 steps, with the snap on the 32nd call.
        /// </summary>
        public static void MoveAvatarOne()
        {
            if(avatarOneTargetSet)
            {
                if(Vector3.Distance(AvatarOne.body.Position,avatarOneTarget)>=1.0f)
                {
                    AvatarOne.body.Position = AvatarOne.body.Position + 
                        (Vector3.Normalize(avatarOneTarget - AvatarOne.body.Position) * 0.3f);
                    AvatarOne.UpdateWorld();
                }
                else
                {
                    AvatarOne.body.Position = avatarOneTarget;
                    AvatarOne.UpdateWorld();
                    avatarOneTargetSet = false;
                    // Recording the purchase count stops CheckAvatarOneTargetUpdated from picking
                    // again until another bridge is bought.
                    smallBridgesMoved = NoOfSmallBridgesBought;
                }
            }
        }

        /// <summary>
        /// Moves the third avatar the same way as MoveAvatarOne: steps of 0.3, then a snap once
        /// within 1 unit.
        /// </summary>
        public static void MoveAvatarTwo()
        {
            if (avatarTwoTargetSet)
            {
                if (Vector3.Distance(AvatarTwo.body.Position, avatarTwoTarget) >= 1.0f)
                {
                    AvatarTwo.body.Position = AvatarTwo.body.Position +
                        (Vector3.Normalize(avatarTwoTarget - AvatarTwo.body.Position) * 0.3f);
                    AvatarTwo.UpdateWorld();
                }
                else
                {
                    AvatarTwo.body.Position = avatarTwoTarget;
                    AvatarTwo.UpdateWorld();
                    avatarTwoTargetSet = false;
                    // Records the long-bridge count reached at arrival, which
                    // CheckAvatarTwoTargetUpdated compares with the number bought.
                    longBridgesMoved = NoOfLongBridgesBought;
                }
            }
        }

        /// <summary>
        /// Scales health 0 to 100 onto the 80-pixel bar. The cast truncates before the multiply, so
        /// 62.7 becomes 62 * 80 / 100 = 49 pixels. Y stays fixed, so the bar shrinks toward its top
        /// edge.
        /// </summary>
        public static void UpdateHealth(int widthOffset, int heightOffset, int thickness)
        {
            healthRect.Height = ((int)avatarHealth * 80) / 100;
        }

        public static void UpdateHealthOne(int widthOffset, int heightOffset, int thickness)
        {
            healthOneRect.Height = ((int)avatarOneHealth * 80) / 100;
        }

        public static void UpdateHealthTwo(int widthOffset, int heightOffset, int thickness)
        {
            healthTwoRect.Height = ((int)avatarTwoHealth * 80) / 100;
        }

        public static void UpdateSkyWalkHealth(int widthOffset, int heightOffset, int thickness)
        {
            skywalkHealthRect.Height = ((int)SkyWalkHealth * 80) / 100;
        }

        /// <summary>
        /// Sets the foreground width to the last slab's health as whole pixels, so 100 health is
        /// 100 pixels wide. It moves both rectangles to SlabHealthPosition, shifted down by
        /// heightOffset with the background shifted left by widthOffset, and gives the background a
        /// width of thickness. An empty slab list leaves both rectangles unchanged.
        /// </summary>
        public static void UpdateSlabHealth(int widthOffset, int heightOffset, int thickness)
        {
            if (lstslabs.Count > 0)
            {
                slabHealthRect.Width = (int)(lstslabs[lstslabs.Count - 1].SlabHealth);
                slabHealthRect.X = (int)SlabHealthPosition.X;
                slabHealthBackRect.X = (int)SlabHealthPosition.X - widthOffset;
                slabHealthRect.Y = (int)SlabHealthPosition.Y + heightOffset;
                slabHealthBackRect.Y = (int)SlabHealthPosition.Y + heightOffset;
                slabHealthBackRect.Width = thickness;
            }
        }

        /// <summary>
        /// The red-tinted background is drawn first so that the green foreground covers it. For a
        /// 49-pixel bar at y 90, the red shows from 139 down to 170.
        /// </summary>
        public static void DrawHealth()
        {
            Engine.SpriteBatch.Draw(healthBak, healthBakRect, Color.Red);
            Engine.SpriteBatch.Draw(healthTex, healthRect, Color.White);
        }

        public static void DrawHealthOne()
        {
            Engine.SpriteBatch.Draw(healthOneBak, healthOneBakRect, Color.Red);
            Engine.SpriteBatch.Draw(healthOneTex, healthOneRect, Color.White);
        }

        public static void DrawHealthTwo()
        {
            Engine.SpriteBatch.Draw(healthTwoBak, healthTwoBakRect, Color.Red);
            Engine.SpriteBatch.Draw(healthTwoTex, healthTwoRect, Color.White);
        }

        public static void DrawSkyWalkHealth()
        {
            Engine.SpriteBatch.Draw(skywalkHealthBakTex, skywalkHealthBackRect, Color.Red);
            Engine.SpriteBatch.Draw(skywalkHealthTex, skywalkHealthRect, Color.White);
        }

        /// <summary>
        /// Reuses the avatar health textures with the slab rectangles.
        /// </summary>
        public static void DrawSlabHealth()
        {
            Engine.SpriteBatch.Draw(healthBak, slabHealthBackRect, Color.Red);
            Engine.SpriteBatch.Draw(healthTex, slabHealthRect, Color.White);
        }

        /// <summary>
        /// Flash particles take their matrices from SceneEnv.camera and smoke from Engine.camera,
        /// with an identity world for both; the explosion system draws with its own World, set at a
        /// hit.
        /// </summary>
        public static void DrawParticleSystem()
        {
            FlashParticleSystem.SetWorldViewProjectionMatrices(Matrix.Identity, camera.ViewMatrix, camera.ProjectionMatrix);
            FlashParticleSystem.Draw();

            explosionParticleSystem.Draw();

            SmokeParticleSystem.SetWorldViewProjectionMatrices(Matrix.Identity, Engine.camera.ViewMatrix, Engine.camera.ProjectionMatrix);
            SmokeParticleSystem.Draw();
        }

        /// <summary>
        /// Tests a bullet against enemies first and returns true on the first enemy hit. It then
        /// tests every slab list, which can stop and recycle the bullet but never changes the
        /// result. Last it tests boundary boxes and returns true when the bullet lies fully inside
        /// one. Bomb bullets kill in a radius of 25 around the strike point, while other bullets
        /// kill the first enemy within 8, or the enemy they hit directly.
        /// </summary>
        public static bool ChkCollision(Bullet bullet, bool blastFireWorks, bool isBombGun)
        {
            for (int e = 0; e < lstEnemies.Count; e++)
            {
                // Boxes that only touch also count as a hit, because Intersects includes shared
                // faces.
                if (CheckCollisionWithBBS(lstEnemies[e].body.BoundingBox, bullet.body.BoundingBox))
                {
                    // A direct hit kills the enemy outright unless the bullet is from the bomb
                    // gun. A bomb kills every enemy near the strike point in KillZombiesInBulk
                    // further down.
                    if(isBombGun==false)
                    {
                        lstEnemies[e].health -= 100.0f;
                        lstEnemies[e].state = EnemyState.Dead;
                        Engine.GameSound.SoundName = "Scream";
                        Engine.GameSound.PlaySound();
                        // Starting the death animation only when it is not already the current
                        // clip keeps repeat hits from restarting it.
                        if (lstEnemies[e].body.animationController.AnimationClip.Name != "Die Down")
                            lstEnemies[e].body.PlayAnimation("Die Down", TimeSpan.Zero);
                    }

                    if (blastFireWorks)
                    {
                        Engine.GameSound.SoundName = "blast";
                        Engine.GameSound.PlaySound();
                        explosionParticleSystem.World = Matrix.CreateTranslation(bullet.body.Position + new Vector3(0, 0.5f, 0));
                        explosionParticleSystem.ExplosionColor = Color.Yellow;
                        explosionParticleSystem.SetupToAutoExplodeEveryInterval(1);

                    }
                    // The bullet is recycled: it is marked inactive, hidden and parked at the aim,
                    // and its strike point is kept at height 1000 for the radius checks.
                    pointOfBulletStrike = new Vector3(bullet.body.Position.X, 1000, bullet.body.Position.Z);
                    bullet.isActive = false;
                    bullet.sceneObject.Visibility = ObjectVisibility.None;
                    bullet.body.Position = Aim.body.Position;

                    if (isBombGun)
                    {
                        KillZombiesInBulk();
                    }

                    return true;
                }
            } //Check collision with Zombies
            // Every slab list is checked, and a bullet that overlaps several slabs is handled once
            // for each of them.
            CheckWithVariousSlabs(lstslabs, bullet, blastFireWorks, isBombGun);
            CheckWithVariousSlabs(lstUpSlabs, bullet, blastFireWorks, isBombGun);
            CheckWithVariousSlabs(lstDownSlabs, bullet, blastFireWorks, isBombGun);

            CheckWithVariousSlabs(lstUpSideSlabs1, bullet, blastFireWorks, isBombGun);
            CheckWithVariousSlabs(lstUpSideSlabs2, bullet, blastFireWorks, isBombGun);
            CheckWithVariousSlabs(lstUpSideSlabs3, bullet, blastFireWorks, isBombGun);

            CheckWithVariousSlabs(lstDownSideSlabs1, bullet, blastFireWorks, isBombGun);
            CheckWithVariousSlabs(lstDownSideSlabs2, bullet, blastFireWorks, isBombGun);
            CheckWithVariousSlabs(lstDownSideSlabs3, bullet, blastFireWorks, isBombGun);

            CheckWithVariousSlabs(lstUpSideSlabsExt, bullet, blastFireWorks, isBombGun);
            CheckWithVariousSlabs(lstDownSideSlabs2Ext, bullet, blastFireWorks, isBombGun);

            //Check Collision with BoundaryBoxes
            for (int e = 0; e < lstBoundingBoxes.Count; e++)
            {
                // Only full containment counts here. A bullet straddling a box edge is not stopped
                // by this check.
                if (lstBoundingBoxes[e].Contains(bullet.body.BoundingBox) == ContainmentType.Contains)
                {
                    if(blastFireWorks)
                    {
                        Engine.GameSound.SoundName = "explosion_sound_2";
                        Engine.GameSound.PlaySound();
                        explosionParticleSystem.World = Matrix.CreateTranslation(bullet.body.Position + new Vector3(0, 0.5f, 0));
                        explosionParticleSystem.ExplosionColor = Color.Yellow;
                        explosionParticleSystem.SetupToAutoExplodeEveryInterval(1);
                    }
                    pointOfBulletStrike = new Vector3(bullet.body.Position.X, 1000, bullet.body.Position.Z);
                    bullet.isActive = false;
                    bullet.sceneObject.Visibility = ObjectVisibility.None;
                    bullet.body.Position = Aim.body.Position;

                    if(isBombGun)
                    {
                        KillZombiesInBulk();
                    }
                    else
                    {
                        KillOneZombie();
                    }

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Kills every enemy within 25 units of pointOfBulletStrike, so that point must be set
        /// first. The scream starts only when it is not already the current sound, so a crowd of
        /// kills plays it once.
        /// </summary>
        public static void KillZombiesInBulk()
        {
            for (int e = 0; e < lstEnemies.Count; e++)
            {
                if (Vector3.Distance(lstEnemies[e].body.position, pointOfBulletStrike)<=25.0f)
                {
                    lstEnemies[e].health -= 100.0f;
                    lstEnemies[e].state = EnemyState.Dead;
                    if(Engine.GameSound.SoundName != "zombie_sound_2")
                    {
                        Engine.GameSound.SoundName = "zombie_sound_2";
                        Engine.GameSound.PlaySound();
                    }
                    if (lstEnemies[e].body.animationController.AnimationClip.Name != "Die Down")
                        lstEnemies[e].body.PlayAnimation("Die Down", TimeSpan.Zero);
                }
            }
        }

        /// <summary>
        /// Kills only the first enemy in list order within 8 units of the strike point, then
        /// returns. The sound is picked at random from three, and it is started only when it
        /// differs from the current sound name.
        /// </summary>
        public static void KillOneZombie()
        {
            for (int e = 0; e < lstEnemies.Count; e++)
            {
                if (Vector3.Distance(lstEnemies[e].body.position, pointOfBulletStrike) <= 8.0f)
                {
                    lstEnemies[e].health -= 100.0f;
                    lstEnemies[e].state = EnemyState.Dead;
                    // Only picks 0 to 2 match a case; any other value kills the enemy without a
                    // sound.
                    randomZombieSound = RandomVarClass.GetRandomInt(0, 3);
                    switch (randomZombieSound)
                    {
                        case 0:
                            {
                                if (Engine.GameSound.SoundName != "zombie_sound_7")
                                {
                                    Engine.GameSound.SoundName = "zombie_sound_7";
                                    Engine.GameSound.PlaySound();
                                }
                                break;
                            }
                        case 1:
                            {
                                if (Engine.GameSound.SoundName != "Scream")
                                {
                                    Engine.GameSound.SoundName = "Scream";
                                    Engine.GameSound.PlaySound();
                                }
                                break;
                            }
                        case 2:
                            {
                                if (Engine.GameSound.SoundName != "zombie_sound_2")
                                {
                                    Engine.GameSound.SoundName = "zombie_sound_2";
                                    Engine.GameSound.PlaySound();
                                }
                                break;
                            }
                    }
                    if (lstEnemies[e].body.animationController.AnimationClip.Name != "Die Down")
                        lstEnemies[e].body.PlayAnimation("Die Down", TimeSpan.Zero);
                    return;
                }
            }
        }

        /// <summary>
        /// Stops the bullet on each slab whose box partly overlaps it. The check does not return
        /// early.
        /// </summary>
        public static void CheckWithVariousSlabs(List<Slab> lstLocalSlabs, Bullet localBullet, bool doFireWorks, bool IsItBombGun)
        {
            for (int e = 0; e < lstLocalSlabs.Count; e++)
            {
                // Contains returns Intersects only for partial overlap, so a slab lying wholly
                // inside the bullet's box, or the reverse, does not count.
                if(localBullet.body.BoundingBox.Contains(lstLocalSlabs[e].body.BoundingBox)==ContainmentType.Intersects)
                {
                    if (doFireWorks)
                    {
                        Engine.GameSound.SoundName = "blast";
                        Engine.GameSound.PlaySound();
                        explosionParticleSystem.World = Matrix.CreateTranslation(localBullet.body.Position + new Vector3(0, 0.5f, 0));
                        explosionParticleSystem.ExplosionColor = Color.Yellow;
                        explosionParticleSystem.SetupToAutoExplodeEveryInterval(1);

                    }
                    pointOfBulletStrike = new Vector3(localBullet.body.Position.X, 1000, localBullet.body.Position.Z);
                    localBullet.isActive = false;
                    localBullet.sceneObject.Visibility = ObjectVisibility.None;
                    localBullet.body.Position = Aim.body.Position;
                    if (IsItBombGun)
                    {
                        KillZombiesInBulk();
                    }
                    else
                    {
                        KillOneZombie();
                    }
                }
            }
        }

        /// <summary>
        /// Stops a shield bullet on any boundary box it partly overlaps. If no shield is placed, it
        /// places the first hidden one from the pool at the bullet's X and Z at height 1000, with
        /// shadows on. When every shield is visible, none is placed, but the flags still reset.
        /// </summary>
        public static bool ChkCollisionForShield(Bullet bullet)
        {
            for (int e = 0; e < lstBoundingBoxes.Count; e++)
            {
                if (bullet.body.BoundingBox.Contains(lstBoundingBoxes[e]) == ContainmentType.Intersects)
                {
                    if(isShieldPlaced==false)
                    {
                        Engine.GameSound.SoundName = "Scream";
                        Engine.GameSound.PlaySound();
                        isShieldFired = false;
                        isShieldPlaced = true;
                        for (int s = 0; s < lstShields.Count; s++)
                        {
                            if (lstShields[s].sceneObject.Visibility == ObjectVisibility.None)
                            {
                                lstShields[s].body.Position = new Vector3(bullet.body.Position.X, 
                                    1000, bullet.body.Position.Z);
                                
                                lstShields[s].UpdateWorld();
                                lstShields[s].sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
                                break;
                            }
                        }
                    }
                    bullet.isActive = false;
                    bullet.sceneObject.Visibility = ObjectVisibility.None;
                    bullet.body.Position = Aim.body.Position;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the result of BoundingBox.Intersects, so boxes that only touch also count.
        /// </summary>
        public static bool CheckCollisionWithBBS(BoundingBox sourceBB, BoundingBox targetBB)
        {
            if (sourceBB.Intersects(targetBB))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Refills only the main avatar's health and allows the next shield shot; nothing else is
        /// reset here.
        /// </summary>
        public static void Reset()
        {
            avatarHealth = 100;
            isShieldPlaced = true;
        }
    }
}
