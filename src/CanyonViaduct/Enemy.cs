/*
 * Drives one enemy each frame, with Update as the single entry point. Update first steps the
 * shared Avatar toward SceneEnv.avatar_TargetPos. It then hands control to one of eleven movers
 * chosen by baseState, then copies the last slab's health into Player.lstWeapon[3] and tips any
 * pillar this enemy touches. Each mover is a switch on state: None respawns the enemy, Walk steps
 * it toward target.targetPos, Attack drains avatar or slab health, Dead pays out and resets. On
 * respawn the calls must run in this order: SelectRandomBaseForZombies, the CalculateDefault…
 * methods, ChooseRightTargetPositions, then FindNewTarget, because each one reads what the one
 * before it wrote. Most of the state lives in static SceneEnv fields, so every Enemy instance sees
 * the same slab list, avatars and health values.
 */
using System;
using Microsoft.Xna.Framework;
using SynapseGaming.LightingSystem.Core;
using YEngine;

namespace CanyonViaduct
{
	internal class Enemy
	{
		/// <summary>
		/// Current phase of the per-location state machine; None means hidden and waiting to
		/// respawn, Hide and Jump are used only by the two tower movers.
		/// </summary>
		public EnemyState state;
		/// <summary>
		/// Selects which mover Update calls. Movers rewrite it when the enemy reaches a hand-off
		/// waypoint, so the new mover takes over from the next Update call.
		/// </summary>
		public EnemyBaseLocation baseState;
		/// <summary>
		/// Timer for the delay in the Dead case: the payout and hide happen once
		/// CheckTimeCounter(0.75f) reports true.
		/// </summary>
		public CheckTime Chktime = new CheckTime();
		/// <summary>
		/// Timer for how long a tower enemy stays in Hide before it jumps; the wait is
		/// randomTimeCounterVar + randomTimeCounterVar1.
		/// </summary>
		public CheckTime ChkTimeForJump = new CheckTime();
		public CheckTime ChkTimeForTotalJump = new CheckTime();
		/// <summary>
		/// Distance added to body.position on each Walk call along the unit vector toward
		/// target.targetPos.
		/// </summary>
		public float speed = 0.22f;
		/// <summary>
		/// The single point the enemy walks toward. FindNewTarget copies one of the three
		/// current_target_positions points into it.
		/// </summary>
		public Target target = new Target();
		/// <summary>
		/// Set true only when FindNewTarget picks the center point, which the targeting methods
		/// fill with an avatar position.
		/// </summary>
		public bool attakingAvatar;
		public Player player;
		/// <summary>
		/// Animated model whose position, Rotation, scale, clip and visibility every mover reads
		/// and writes; UpDateWorld rebuilds its world matrix from these.
		/// </summary>
		public AnimationGO body;
		/// <summary>
		/// Attack work runs only while this is above zero. CheckCollwidBullets subtracts 50 or 100
		/// per hit, and the None case restores 100 before a respawn.
		/// </summary>
		public float health = 100f;
		public Vector3 nextPos;
		/// <summary>
		/// Set to Right for up-tower spawns and Left for down-tower spawns. DoJumpFromUp and
		/// DoJumpFromDown set jumpDirection only when it has their matching value.
		/// </summary>
		public Direction enemyJumpDirection = Direction.None;
		/// <summary>
		/// Throttles the "help" sound during avatar attacks; Update clears its timeFlagStart
		/// whenever SceneEnv.IsAvatarUnderAttack is false.
		/// </summary>
		public CheckTime helpCryTC = new CheckTime();
		public bool createRandomPoint;
		/// <summary>
		/// Ground waypoint an enemy walks to before attacking slabs. It is also the avatar's
		/// retreat point when the slab under attack is slab 0.
		/// </summary>
		public Vector3 defaultTargetPos = new Vector3(0f, 1000f, 1060f);
		/// <summary>
		/// The up-bridge half and full waypoints start here, but
		/// CalculateDefaultHalfFullTargetsForUp overwrites both on every respawn and bridge
		/// hand-off.
		/// </summary>
		public Vector3 defaultUpHalfTargetPos = new Vector3(150f, 1000f, 1075f);
		/// <summary>
		/// CalculateDefaultHalfFullTargetsForDown overwrites the down-bridge half and full
		/// waypoints.
		/// </summary>
		public Vector3 defaultDownHalfTargetPos = new Vector3(-150f, 1000f, -420f);
		public Vector3 defaultUpTargetPos = new Vector3(0f, 1000f, 1060f);
		public Vector3 defaultDownTargetPos = new Vector3(0f, 1000f, -425f);
		/// <summary>
		/// Fixed walk targets for the side-bridge movers. Reaching one hands the enemy over to the
		/// main up or down bridge, or straight to Ground.
		/// </summary>
		public Vector3 defaultUpSide1TargetPos = new Vector3(150f, 1000f, 725f);
		public Vector3 defaultUpSide2TargetPos = new Vector3(150f, 1000f, 425f);
		public Vector3 defaultUpSide3TargetPos = new Vector3(150f, 1000f, 425f);
		/// <summary>
		/// UpSide3's target once 13 or more slabs exist: the same Z as defaultUpSide3TargetPos, but
		/// at X 0 on the main path.
		/// </summary>
		public Vector3 defaultUpside3Target1Pos = new Vector3(0f, 1000f, 425f);
		public Vector3 defaultDownSide1TargetPos = new Vector3(-150f, 1000f, -225f);
		public Vector3 defaultDownSide2TargetPos = new Vector3(-150f, 1000f, 125f);
		public Vector3 defaultDownSide3TargetPos = new Vector3(-150f, 1000f, 325f);
		/// <summary>
		/// DownSide3's target once 15 or more slabs exist, again moved to X 0.
		/// </summary>
		public Vector3 defaultDownSide3Target1Pos = new Vector3(0f, 1000f, 325f);
		/// <summary>
		/// The three candidate points (center, wall1, wall2) that the FindTargetPositions… methods
		/// fill and FindNewTarget chooses from. Many branches fill all three with the same point,
		/// so the random choice then makes no difference.
		/// </summary>
		public TargetPositions current_target_positions = new TargetPositions();
		/// <summary>
		/// Scratch copies of the current position and target used to compute each Walk step and
		/// facing.
		/// </summary>
		private Vector3 curPos = new Vector3(0f, 0f, 0f);
		private Vector3 dirVec3 = new Vector3(0f, 0f, 0f);
		public bool isTargetDestroyed;
		/// <summary>
		/// Index of the slab a ground enemy is damaging, cached on the first Attack call and
		/// re-read after lastSlabRecorded is cleared.
		/// </summary>
		public int lastSlabToAttack;
		public bool lastSlabRecorded;
		public bool shakeUpAdjustmentStarted;
		/// <summary>
		/// Index into SceneEnv.lstUpTowers from ChooseRandomUpTowerSelect; it keeps its old value
		/// when the slab count is too low for a new roll.
		/// </summary>
		public int randomUpTowerSelect;
		/// <summary>
		/// Second roll for ground spawns when more than 2 slabs exist: 0 or 1 spawns off the path,
		/// anything else on the main-path strip.
		/// </summary>
		public int randomGroundBaseSelect;
		public int randomDownTowerSelect;
		/// <summary>
		/// Killer-mode roll once 30 slabs exist or the avatar has arrived: 0 sends randomBaseSelect
		/// to 7, anything else to 1.
		/// </summary>
		public int randomBaseSelectFinalPos;
		private int randomVal;
		/// <summary>
		/// Spawn code read by FixZombiesOnBases, and by the older-numbered FixZombiesOnBasesBackup.
		/// </summary>
		private int randomBaseSelect;
		/// <summary>
		/// Spawn codes for FixZombiesOnBasesNew1, New2 and New3, filled by the Easy, Expert and
		/// Killer chooser methods in that order.
		/// </summary>
		private int randomBaseSelectExtra1;
		private int randomBaseSelectExtra2;
		private int randomBaseSelectExtra3;
		/// <summary>
		/// Per-difficulty roll in SelectRandomBaseForZombies: 0 uses the FixZombiesOnBases table,
		/// any other value uses that difficulty's New table.
		/// </summary>
		private int easyModeRandomBaseSelection;
		private int expertModeRandomBaseSelection;
		private int killerModeRandomBaseSelection;
		/// <summary>
		/// Once set, the enemy stops walking and sinks 0.1 per call. At Y 970 or below it switches
		/// to Dead and the flag clears.
		/// </summary>
		private bool collidedWithHoleTex;
		/// <summary>
		/// True once a ground enemy has passed the default waypoint. From then on
		/// FindTargetPositions aims at the avatar and the slab walls instead of defaultTargetPos.
		/// </summary>
		public bool zombieReachedDefaultTargetPos;
		/// <summary>
		/// Set for ground spawns placed on the main-path strip; ChooseRightTargetPositions turns it
		/// into zombieReachedDefaultTargetPos so these enemies skip the default waypoint.
		/// </summary>
		public bool generatedOnMainPath;
		/// <summary>
		/// Pillar animation values: up pillars turn +0.02 rad in Z per call and snap to 3.14, down
		/// pillars turn -0.02 per call and snap to 0.
		/// </summary>
		public Vector3 upPillarFellFinalRotation = new Vector3(0f, 0f, 3.14f);
		public Vector3 upPillarRotationIncr = new Vector3(0f, 0f, 0.02f);
		public Vector3 downPillarRotationIncr = new Vector3(0f, 0f, 0.02f);
		public Vector3 downPillarFellFinalRotation = new Vector3(0f, 0f, 0f);
		/// <summary>
		/// Up-bridge route progress: first the half waypoint beside the bridge, then the full
		/// waypoint at a slab.
		/// </summary>
		public bool upZombieReachedHalfTargetPos;
		public bool upZombieReachedDefaultTargetPos;
		public bool downZombieReachedHalfTargetPos;
		public bool downZombieReachedDefaultTargetPos;
		/// <summary>
		/// Set when an UpSide3 enemy arrives after 13 or more slabs exist.
		/// ChooseRightTargetPositions then keeps the up-route flags instead of clearing them.
		/// </summary>
		public bool comingFromUpBridge1After12slabs;
		public bool comingFromDownBridge3After15slabs;
		/// <summary>
		/// Rolled only in MoveUpEnemy's None case; 0 makes the up waypoint the last slab, any other
		/// value the second-to-last once more than 2 slabs exist.
		/// </summary>
		private int randomDefaultHalfFullUpNum;
		/// <summary>
		/// When true, a down-bridge enemy that reaches its full waypoint locks in place instead of
		/// moving on to Ground.
		/// </summary>
		public bool downZombieTakenDeadPosition;
		/// <summary>
		/// Slab index behind the current down or up full waypoint; the CheckWhetherSlabPresent…
		/// methods test it against the live slab list.
		/// </summary>
		public int downZombieDefaultSlabNumber;
		public int upZombieDefaultSlabNumber;
		/// <summary>
		/// Down-bridge equivalent of randomDefaultHalfFullUpNum, rolled in MoveDownEnemy's None
		/// case.
		/// </summary>
		public int randomDefaultHalfFullDownNum;
		private int lastSlabWithHealth;
		private int randomTargetNoForAttackingSlabs;
		/// <summary>
		/// True when the last slab with non-negative health still has more than 50. In that case
		/// ground enemies go for the slabs instead of straight for the avatar.
		/// </summary>
		public bool isTargetOnSlabs;
		/// <summary>
		/// Nonzero means an up-bridge enemy goes after AvatarOne. FindTargetPositionsForUp turns it
		/// into decidedToAttackAvatarOnSlabs.
		/// </summary>
		public int attackAvatarOnUpSlabs;
		public bool decidedToAttackAvatarOnSlabs;
		/// <summary>
		/// Same role for AvatarTwo on down side bridge 2; FindTargetPositionsForDownSide2 both
		/// rolls and reads it.
		/// </summary>
		public int attackAvatarTwoOnSlabs;
		public bool decidedToAttackAvatarTwoOnSlabs;
		/// <summary>
		/// True while a DownSide2 enemy walks back to avatarTwoDefaultStartPosition after
		/// AvatarTwo's health has run out.
		/// </summary>
		public bool retracingFromAvatarTwoBack;
		/// <summary>
		/// Latched while SceneEnv.moveAvatar is true during Attack, so that when the move ends the
		/// enemy picks fresh targets around the avatar's new slab.
		/// </summary>
		public bool moveAvatarTriggeredForEnemy;
		/// <summary>
		/// Same latch as moveAvatarTriggeredForEnemy, but for ground enemies that are walking.
		/// </summary>
		public bool timeForEnemyToFindTargets;
		/// <summary>
		/// While true, the Ground, UpBridge and DownSide2 walk steps do not move the body;
		/// ResetAllEnemeyParameters clears it.
		/// </summary>
		public bool enemyGotLocked;
		/// <summary>
		/// Marks that an AvatarOne-chasing enemy has reached avatarOneStartingPostion. After that,
		/// FindTargetPositionsForUp aims at AvatarOne's live position.
		/// </summary>
		public bool avatarOnesDefaultPositionReached;
		public bool downZombieGotLocked;
		public bool upZombieGotLocked;
		/// <summary>
		/// One-shot request, picked up at the top of the tower movers, to lift the body 10 units
		/// and arm the jump through jumpIsOn.
		/// </summary>
		public bool moveUpEnemy;
		/// <summary>
		/// Jump step length and its per-call growth factor. From 0.6 the step grows to 0.66, 0.726
		/// and so on, passing 2.5 after 15 growth steps in DoJumpFromUp.
		/// </summary>
		public float deltaX = 0.6f;
		public float deltaY = 1.1f;
		/// <summary>
		/// Set by the jump methods on landing at Y 1000; the tower movers then turn the enemy into
		/// a Ground walker.
		/// </summary>
		public bool jumpDone;
		/// <summary>
		/// jumpIsOn arms the jump for one call; jumpStartNow stays true while the body is in the
		/// air.
		/// </summary>
		public bool jumpIsOn;
		public bool jumpStartNow;
		/// <summary>
		/// Unit direction of the jump: up and sideways until 40 units above jumpStartPosition, then
		/// down and sideways.
		/// </summary>
		public Vector3 jumpDirection;
		public Vector3 jumpStartPosition;
		/// <summary>
		/// Hide wait is randomTimeCounterVar (from GetRandomInt(4, 8)) plus randomTimeCounterVar1
		/// (from GetRandomInt(0, 3)), rolled in the tower movers' Walk case.
		/// </summary>
		public int randomTimeCounterVar;
		public int randomTimeCounterVar1;
		/// <summary>
		/// Makes sure the Jump clip is started only once per jump.
		/// </summary>
		public bool isJumpHappenedOnce;
		/// <summary>
		/// False while rising and true after the 40-unit apex. It is cleared on respawn and after
		/// landing.
		/// </summary>
		public bool jumpTowardsGnd;

		/// <summary>
		/// Called once per frame for this enemy. Exactly one mover runs per call; a baseState
		/// change made by that mover takes effect on the next call.
		/// </summary>
		public void Update()
		{
			// Runs before the mover, so any Enemy's Update advances the shared Avatar by one step,
			// and the Attack code sees the updated position.
			MoveAvatar();
			
			if (baseState == EnemyBaseLocation.Ground)
			{
				MoveEnemy();
			}
			else if (baseState == EnemyBaseLocation.UpBridge)
			{
				MoveUpEnemy();
			}
			else if (baseState == EnemyBaseLocation.DownBridge)
			{
				MoveDownEnemy();
			}
			else if (baseState == EnemyBaseLocation.UpSideBridge1)
			{
				MoveUpSide1Enemy();
			}
			else if (baseState == EnemyBaseLocation.UpSideBridge2)
			{
				MoveUpSide2Enemy();
			}
			else if (baseState == EnemyBaseLocation.UpSideBridge3)
			{
				MoveUpSide3Enemy();
			}
			else if (baseState == EnemyBaseLocation.DownSideBridge1)
			{
				MoveDownSide1Enemy();
			}
			else if (baseState == EnemyBaseLocation.DownSideBridge2)
			{
				MoveDownSide2Enemy();
			}
			else if (baseState == EnemyBaseLocation.DownSideBridge3)
			{
				MoveDownSide3Enemy();
			}
			else if (baseState == EnemyBaseLocation.UpTower)
			{
				MoveUpTowerEnemy();
			}
			else if (baseState == EnemyBaseLocation.DownTower)
			{
				MoveDownTowerEnemy();
			}
			// Copies the last slab's health into weapon slot 3's health. With no slabs the copy is
			// skipped and the slot keeps its old value.
			if (SceneEnv.lstslabs.Count > 0)
			{
				Player.lstWeapon[3].health = SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].SlabHealth;
			}
			// Pillars are checked on every call whatever the baseState, using this enemy's
			// position.
			UpdateUpPillars();
			UpdateDownPillars();
			// Help cries in Attack share helpCryTC, so its start flag is dropped whenever the main
			// avatar is no longer under attack.
			if (!SceneEnv.IsAvatarUnderAttack)
			{
				helpCryTC.timeFlagStart = false;
			}
		}

		//shld check whether slab present for targeting position
		//if not chg the target
		public bool CheckWhetherSlabPresentForTargetDestinationForDownZombie()
		{
			// Returns true only after the half waypoint is reached and the recorded slab index is
			// no longer in the list. For example, downZombieDefaultSlabNumber 12 with the list
			// shrunk to 12 slabs gives true.
			if (downZombieReachedHalfTargetPos)
			{
				if (downZombieDefaultSlabNumber >= SceneEnv.lstslabs.Count)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Like the down version, but it also returns true when the recorded slab still exists and
		/// is marked isUnderCollapse. The bounds test comes first, so the index read is always in
		/// range.
		/// </summary>
		public bool CheckWhetherSlabPresentForTargetDestinationForUpZombie()
		{
			if (upZombieReachedHalfTargetPos)
			{
				if (upZombieDefaultSlabNumber >= SceneEnv.lstslabs.Count)
				{
					return true;
				}
				if (SceneEnv.lstslabs[upZombieDefaultSlabNumber].isUnderCollapse)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Picks a spawn base in two steps. The difficulty's chooser first sets randomBaseSelect
		/// and one randomBaseSelectExtra value. A second roll then decides whether
		/// FixZombiesOnBases reads randomBaseSelect or the New table reads the Extra value. The
		/// chooser must run first so the Fix method reads fresh codes; a theme other than the three
		/// leaves position and baseState unchanged.
		/// </summary>
		public void SelectRandomBaseForZombies()
		{
			if (SceneEnv.gameTheme == GameTheme.Easy)
			{
				ChooseRandomBaseForZombiesForEasyMode();
			}
			else if (SceneEnv.gameTheme == GameTheme.Expert)
			{
				ChooseRandomBaseForZombiesForExpertMode();
			}
			else if (SceneEnv.gameTheme == GameTheme.Killer)
			{
				ChooseRandomBaseForZombiesForKillerMode();
			}
			// Easy takes FixZombiesOnBases only when GetRandomInt(0, 3) returns 0; Expert and
			// Killer do the same with GetRandomInt(0, 2).
			if (SceneEnv.gameTheme == GameTheme.Easy)
			{
				easyModeRandomBaseSelection = RandomVarClass.GetRandomInt(0, 3);
				if (easyModeRandomBaseSelection == 0)
				{
					FixZombiesOnBases();
				}
				else
				{
					FixZombiesOnBasesNew1();
				}
			}
			else if (SceneEnv.gameTheme == GameTheme.Expert)
			{
				expertModeRandomBaseSelection = RandomVarClass.GetRandomInt(0, 2);
				if (expertModeRandomBaseSelection == 0)
				{
					FixZombiesOnBases();
				}
				else
				{
					FixZombiesOnBasesNew2();
				}
			}
			else if (SceneEnv.gameTheme == GameTheme.Killer)
			{
				killerModeRandomBaseSelection = RandomVarClass.GetRandomInt(0, 2);
				if (killerModeRandomBaseSelection == 0)
				{
					FixZombiesOnBases();
				}
				else
				{
					FixZombiesOnBasesNew3();
				}
			}
		}

		/// <summary>
		/// Sets the spawn codes for Easy from the slab count. With 30 or more slabs, or once the
		/// avatar has arrived, both codes are fixed: 7 and 3, which both map to DownBridge in their
		/// tables. Otherwise the roll range widens as slabs increase, and from 11 slabs the lower
		/// bound moves to 6, which keeps early codes such as the far ground area out of reach.
		/// </summary>
		public void ChooseRandomBaseForZombiesForEasyMode()
		{
			if (SceneEnv.lstslabs.Count > 29 || SceneEnv.AvatarReachedFinalDestination)
			{
				randomBaseSelect = 7;
				randomBaseSelectExtra1 = 3;
			}
			else
			{
				// The bands cover every count from 0 to 29. No slabs always gives code 0, a ground
				// spawn; 21 to 29 slabs falls into the last else.
				if (!(SceneEnv.lstslabs.Count > 0))
				{
					randomBaseSelect = 0;
				}
				else if (SceneEnv.lstslabs.Count > 0 && SceneEnv.lstslabs.Count < 3)
				{
					randomBaseSelect = RandomVarClass.GetRandomInt(0, 2);
				}
				else if (SceneEnv.lstslabs.Count >= 3 && SceneEnv.lstslabs.Count < 4)
				{
					randomBaseSelect = RandomVarClass.GetRandomInt(0, 3);
				}
				else if (SceneEnv.lstslabs.Count >= 4 && SceneEnv.lstslabs.Count < 7)
				{
					randomBaseSelect = RandomVarClass.GetRandomInt(0, 4);
				}
				else if (SceneEnv.lstslabs.Count >= 7 && SceneEnv.lstslabs.Count < 11)
				{
					randomBaseSelect = RandomVarClass.GetRandomInt(0, 6);
				}
				else if (SceneEnv.lstslabs.Count >= 11 && SceneEnv.lstslabs.Count < 15)
				{
					randomBaseSelect = RandomVarClass.GetRandomInt(6, 8);
				}
				else if (SceneEnv.lstslabs.Count >= 15 && SceneEnv.lstslabs.Count < 21)
				{
					randomBaseSelect = RandomVarClass.GetRandomInt(6, 10);
				}
				else
				{
					randomBaseSelect = RandomVarClass.GetRandomInt(6, 12);
				}
				// Extra1 bands also cover all counts from 0 to 29, so Extra1 is refreshed on every
				// call that reaches here. From 15 slabs its roll starts at 3, the down-side
				// entries of the New1 table.
				if (SceneEnv.lstslabs.Count >= 0 && SceneEnv.lstslabs.Count < 1)
				{
					randomBaseSelectExtra1 = RandomVarClass.GetRandomInt(0, 1);
				}
				else if (SceneEnv.lstslabs.Count >= 1 && SceneEnv.lstslabs.Count <= 3)
				{
					randomBaseSelectExtra1 = RandomVarClass.GetRandomInt(0, 2);
				}
				else if (SceneEnv.lstslabs.Count >= 4 && SceneEnv.lstslabs.Count <= 14)
				{
					randomBaseSelectExtra1 = RandomVarClass.GetRandomInt(0, 3);
				}
				else if (SceneEnv.lstslabs.Count >= 15 && SceneEnv.lstslabs.Count <= 30)
				{
					randomBaseSelectExtra1 = RandomVarClass.GetRandomInt(3, 5);
				}
			}
		}

		/// <summary>
		/// Expert version: the same slab bands as Easy, but each roll starts at 0, so ground and
		/// up-bridge spawns stay possible at every count. At 30 or more slabs, or after arrival,
		/// Extra2 becomes 3, which FixZombiesOnBasesNew2 maps to UpBridge, while code 7 maps to
		/// DownBridge.
		/// </summary>
		public void ChooseRandomBaseForZombiesForExpertMode()
		{
			if (SceneEnv.lstslabs.Count > 29 || SceneEnv.AvatarReachedFinalDestination)
			{
				randomBaseSelect = 7;
				randomBaseSelectExtra2 = 3;
			}
			else
			{
				if (!(SceneEnv.lstslabs.Count > 0))
				{
					randomBaseSelect = RandomVarClass.GetRandomInt(0, 2);
				}
				else if (SceneEnv.lstslabs.Count > 0 && SceneEnv.lstslabs.Count < 3)
				{
					randomBaseSelect = RandomVarClass.GetRandomInt(0, 2);
				}
				else if (SceneEnv.lstslabs.Count >= 3 && SceneEnv.lstslabs.Count < 4)
				{
					randomBaseSelect = RandomVarClass.GetRandomInt(0, 3);
				}
				else if (SceneEnv.lstslabs.Count >= 4 && SceneEnv.lstslabs.Count < 7)
				{
					randomBaseSelect = RandomVarClass.GetRandomInt(0, 4);
				}
				else if (SceneEnv.lstslabs.Count >= 7 && SceneEnv.lstslabs.Count < 11)
				{
					randomBaseSelect = RandomVarClass.GetRandomInt(0, 6);
				}
				else if (SceneEnv.lstslabs.Count >= 11 && SceneEnv.lstslabs.Count < 15)
				{
					randomBaseSelect = RandomVarClass.GetRandomInt(0, 7);
				}
				else if (SceneEnv.lstslabs.Count >= 15 && SceneEnv.lstslabs.Count < 21)
				{
					randomBaseSelect = RandomVarClass.GetRandomInt(0, 8);
				}
				else
				{
					randomBaseSelect = RandomVarClass.GetRandomInt(0, 10);
				}
				if (SceneEnv.lstslabs.Count >= 0 && SceneEnv.lstslabs.Count < 1)
				{
					randomBaseSelectExtra2 = RandomVarClass.GetRandomInt(0, 1);
				}
				else if (SceneEnv.lstslabs.Count >= 1 && SceneEnv.lstslabs.Count <= 3)
				{
					randomBaseSelectExtra2 = RandomVarClass.GetRandomInt(0, 2);
				}
				else if (SceneEnv.lstslabs.Count >= 4 && SceneEnv.lstslabs.Count <= 14)
				{
					randomBaseSelectExtra2 = RandomVarClass.GetRandomInt(0, 3);
				}
				else if (SceneEnv.lstslabs.Count >= 15 && SceneEnv.lstslabs.Count <= 30)
				{
					randomBaseSelectExtra2 = RandomVarClass.GetRandomInt(3, 5);
				}
			}
		}

		/// <summary>
		/// Killer version: like Expert, except that at 30 or more slabs or after arrival it rolls
		/// between codes 7 (DownBridge) and 1 (UpBridge), and Extra3 is fixed at 4, which New3 maps
		/// to DownSideBridge2.
		/// </summary>
		public void ChooseRandomBaseForZombiesForKillerMode()
		{
			if (SceneEnv.lstslabs.Count > 29 || SceneEnv.AvatarReachedFinalDestination)
			{
				randomBaseSelectFinalPos = RandomVarClass.GetRandomInt(0, 2);
				if (randomBaseSelectFinalPos == 0)
				{
					randomBaseSelect = 7;
				}
				else
				{
					randomBaseSelect = 1;
				}
				randomBaseSelectExtra3 = 4;
			}
			else
			{
				if (!(SceneEnv.lstslabs.Count > 0))
				{
					randomBaseSelect = 0;
				}
				else if (SceneEnv.lstslabs.Count > 0 && SceneEnv.lstslabs.Count < 3)
				{
					randomBaseSelect = RandomVarClass.GetRandomInt(0, 2);
				}
				else if (SceneEnv.lstslabs.Count >= 3 && SceneEnv.lstslabs.Count < 4)
				{
					randomBaseSelect = RandomVarClass.GetRandomInt(0, 3);
				}
				else if (SceneEnv.lstslabs.Count >= 4 && SceneEnv.lstslabs.Count < 7)
				{
					randomBaseSelect = RandomVarClass.GetRandomInt(0, 4);
				}
				else if (SceneEnv.lstslabs.Count >= 7 && SceneEnv.lstslabs.Count < 11)
				{
					randomBaseSelect = RandomVarClass.GetRandomInt(0, 6);
				}
				else if (SceneEnv.lstslabs.Count >= 11 && SceneEnv.lstslabs.Count < 15)
				{
					randomBaseSelect = RandomVarClass.GetRandomInt(0, 7);
				}
				else if (SceneEnv.lstslabs.Count >= 15 && SceneEnv.lstslabs.Count < 21)
				{
					randomBaseSelect = RandomVarClass.GetRandomInt(0, 8);
				}
				else
				{
					randomBaseSelect = RandomVarClass.GetRandomInt(0, 10);
				}
				// Extra3 uses wider ranges than Easy or Expert: 1 to 3 and 4 to 14 slabs share the
				// same roll, and from 15 slabs the roll starts at 2, a down side bridge in the
				// New3 table.
				if (SceneEnv.lstslabs.Count >= 0 && SceneEnv.lstslabs.Count < 1)
				{
					randomBaseSelectExtra3 = RandomVarClass.GetRandomInt(0, 4);
				}
				else if (SceneEnv.lstslabs.Count >= 1 && SceneEnv.lstslabs.Count <= 3)
				{
					randomBaseSelectExtra3 = RandomVarClass.GetRandomInt(0, 5);
				}
				else if (SceneEnv.lstslabs.Count >= 4 && SceneEnv.lstslabs.Count <= 14)
				{
					randomBaseSelectExtra3 = RandomVarClass.GetRandomInt(0, 5);
				}
				else if (SceneEnv.lstslabs.Count >= 15 && SceneEnv.lstslabs.Count <= 30)
				{
					randomBaseSelectExtra3 = RandomVarClass.GetRandomInt(2, 6);
				}
			}
		}

		/// <summary>
		/// Maps randomBaseSelect to a spawn point with a numbering different from
		/// FixZombiesOnBases: 3 up tower, 6 DownBridge, 7 down tower, 8 to 10 the down side bridges
		/// in reverse order. Values with no branch leave position and baseState as they were.
		/// </summary>
		public void FixZombiesOnBasesBackup()
		{
			if (randomBaseSelect == 0)
			{
				if (SceneEnv.lstslabs.Count > 2)
				{
					randomGroundBaseSelect = RandomVarClass.GetRandomInt(0, 6);
					if (randomGroundBaseSelect <= 1)
					{
						body.position = RandomVarClass.GetRandomVector3(new Vector3(-300f, 1000f, 1300f), new Vector3(300f, 1000f, 1100f));
						generatedOnMainPath = false;
					}
					else
					{
						body.position = RandomVarClass.GetRandomVector3(new Vector3(-25f, 1000f, 1000f), new Vector3(25f, 1000f, 1050f) - new Vector3(0f, 0f, (SceneEnv.lstslabs.Count - 2) * 50));
						generatedOnMainPath = true;
					}
					baseState = EnemyBaseLocation.Ground;
				}
				else
				{
					body.position = RandomVarClass.GetRandomVector3(new Vector3(-300f, 1000f, 1300f), new Vector3(300f, 1000f, 1100f));
					baseState = EnemyBaseLocation.Ground;
				}
			}
			else if (randomBaseSelect == 1)
			{
				body.position = RandomVarClass.GetRandomVector3(new Vector3(130f, 1000f, 1020f), new Vector3(170f, 1000f, 650f));
				baseState = EnemyBaseLocation.UpBridge;
			}
			else if (randomBaseSelect == 2)
			{
				body.position = RandomVarClass.GetRandomVector3(new Vector3(180f, 1000f, 705f), new Vector3(220f, 1000f, 740f));
				baseState = EnemyBaseLocation.UpSideBridge1;
			}
			else if (randomBaseSelect == 3)
			{
				ChooseRandomUpTowerSelect();
				body.position = SceneEnv.lstUpTowers[randomUpTowerSelect].body.Position + new Vector3(0f, 40f, 0f);
				body.Rotation = new Vector3(0f, -1.57f, 0f);
				baseState = EnemyBaseLocation.UpTower;
				enemyJumpDirection = Direction.Right;
			}
			else if (randomBaseSelect == 4)
			{
				body.position = RandomVarClass.GetRandomVector3(new Vector3(180f, 1000f, 405f), new Vector3(220f, 1000f, 440f));
				baseState = EnemyBaseLocation.UpSideBridge2;
			}
			else if (randomBaseSelect == 5)
			{
				body.position = RandomVarClass.GetRandomVector3(new Vector3(80f, 1000f, 405f), new Vector3(120f, 1000f, 445f));
				baseState = EnemyBaseLocation.UpSideBridge3;
			}
			else if (randomBaseSelect == 6)
			{
				body.position = RandomVarClass.GetRandomVector3(new Vector3(-130f, 1000f, -440f), new Vector3(-170f, 1000f, 445f));
				baseState = EnemyBaseLocation.DownBridge;
			}
			else if (randomBaseSelect == 7)
			{
				ChooseRandomDownTowerSelect();
				body.position = SceneEnv.lstDownTowers[randomDownTowerSelect].body.Position + new Vector3(0f, 40f, 0f);
				body.Rotation = new Vector3(0f, 1.57f, 0f);
				baseState = EnemyBaseLocation.DownTower;
				enemyJumpDirection = Direction.Left;
			}
			else if (randomBaseSelect == 8)
			{
				body.position = RandomVarClass.GetRandomVector3(new Vector3(-80f, 1000f, 305f), new Vector3(-40f, 1000f, 345f));
				baseState = EnemyBaseLocation.DownSideBridge3;
			}
			else if (randomBaseSelect == 9)
			{
				body.position = RandomVarClass.GetRandomVector3(new Vector3(-180f, 1000f, 105f), new Vector3(-220f, 1000f, 145f));
				baseState = EnemyBaseLocation.DownSideBridge2;
			}
			else if (randomBaseSelect == 10)
			{
				body.position = RandomVarClass.GetRandomVector3(new Vector3(-180f, 1000f, -205f), new Vector3(-220f, 1000f, -245f));
				baseState = EnemyBaseLocation.DownSideBridge1;
			}
		}

		/// <summary>
		/// Main spawn table for randomBaseSelect: 0 ground, 1 UpBridge, 2 UpSide1, 3 up tower, 4
		/// UpSide2, 5 UpSide3, 6 ground near the slabs, 7 and 8 DownBridge, 9 down tower, 10
		/// DownSide3, 11 DownSide2, 12 DownSide1. Each position comes from GetRandomVector3 with
		/// two corner points at ground height Y 1000; any other value changes nothing.
		/// </summary>
		public void FixZombiesOnBases()
		{
			if (randomBaseSelect == 0)
			{
				if (SceneEnv.lstslabs.Count > 2)
				{
					// With more than 2 slabs a second roll decides between the off-path area in
					// front of the slabs (0 or 1) and a narrow strip on the main path.
					randomGroundBaseSelect = RandomVarClass.GetRandomInt(0, 6);
					if (randomGroundBaseSelect <= 1)
					{
						body.position = RandomVarClass.GetRandomVector3(new Vector3(-300f, 1000f, 1300f), new Vector3(300f, 1000f, 1100f));
						generatedOnMainPath = false;
					}
					else
					{
						// The strip's far edge moves back 50 in Z for each slab beyond two. With
						// 10 slabs it ends at 1050 - 8*50 = 650, giving X -25..25 and Z 1000..650.
						body.position = RandomVarClass.GetRandomVector3(new Vector3(-25f, 1000f, 1000f), new Vector3(25f, 1000f, 1050f) - new Vector3(0f, 0f, (SceneEnv.lstslabs.Count - 2) * 50));
						generatedOnMainPath = true;
					}
					baseState = EnemyBaseLocation.Ground;
				}
				else
				{
					body.position = RandomVarClass.GetRandomVector3(new Vector3(-300f, 1000f, 1300f), new Vector3(300f, 1000f, 1100f));
					baseState = EnemyBaseLocation.Ground;
				}
			}
			else if (randomBaseSelect == 1)
			{
				body.position = RandomVarClass.GetRandomVector3(new Vector3(130f, 1000f, 1020f), new Vector3(170f, 1000f, 650f));
				baseState = EnemyBaseLocation.UpBridge;
			}
			else if (randomBaseSelect == 2)
			{
				body.position = RandomVarClass.GetRandomVector3(new Vector3(180f, 1000f, 705f), new Vector3(220f, 1000f, 740f));
				baseState = EnemyBaseLocation.UpSideBridge1;
			}
			else if (randomBaseSelect == 3)
			{
				// Tower spawns sit 40 above the chosen tower body, turned -1.57 rad about Y, and
				// jump Right. With 3 or fewer slabs randomUpTowerSelect is not re-rolled.
				ChooseRandomUpTowerSelect();
				body.position = SceneEnv.lstUpTowers[randomUpTowerSelect].body.Position + new Vector3(0f, 40f, 0f);
				body.Rotation = new Vector3(0f, -1.57f, 0f);
				baseState = EnemyBaseLocation.UpTower;
				enemyJumpDirection = Direction.Right;
			}
			else if (randomBaseSelect == 4)
			{
				body.position = RandomVarClass.GetRandomVector3(new Vector3(180f, 1000f, 405f), new Vector3(220f, 1000f, 440f));
				baseState = EnemyBaseLocation.UpSideBridge2;
			}
			else if (randomBaseSelect == 5)
			{
				body.position = RandomVarClass.GetRandomVector3(new Vector3(80f, 1000f, 405f), new Vector3(120f, 1000f, 445f));
				baseState = EnemyBaseLocation.UpSideBridge3;
			}
			else if (randomBaseSelect == 6)
			{
				if (SceneEnv.lstslabs.Count > 2)
				{
					// Code 6 places the enemy between a fixed main-path point and the
					// second-to-last slab's position, and marks it as spawned on the main path.
					body.position = RandomVarClass.GetRandomVector3(new Vector3(-25f, 1000f, 500f), SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 2].body.Position);
					generatedOnMainPath = true;
					baseState = EnemyBaseLocation.Ground;
				}
				else
				{
					body.position = RandomVarClass.GetRandomVector3(new Vector3(-300f, 1000f, 1300f), new Vector3(300f, 1000f, 1100f));
					baseState = EnemyBaseLocation.Ground;
				}
			}
			else if (randomBaseSelect == 7)
			{
				body.position = RandomVarClass.GetRandomVector3(new Vector3(-130f, 1000f, -440f), new Vector3(-170f, 1000f, 445f));
				baseState = EnemyBaseLocation.DownBridge;
			}
			else if (randomBaseSelect == 8)
			{
				body.position = RandomVarClass.GetRandomVector3(new Vector3(-130f, 1000f, -440f), new Vector3(-170f, 1000f, 445f));
				baseState = EnemyBaseLocation.DownBridge;
			}
			else if (randomBaseSelect == 9)
			{
				// Down-tower spawn. It is mirrored from the up tower: +1.57 rad about Y and a Left
				// jump. ChooseRandomDownTowerSelect re-rolls the index only with 14 to 29 slabs.
				ChooseRandomDownTowerSelect();
				body.position = SceneEnv.lstDownTowers[randomDownTowerSelect].body.Position + new Vector3(0f, 40f, 0f);
				body.Rotation = new Vector3(0f, 1.57f, 0f);
				baseState = EnemyBaseLocation.DownTower;
				enemyJumpDirection = Direction.Left;
			}
			else if (randomBaseSelect == 10)
			{
				body.position = RandomVarClass.GetRandomVector3(new Vector3(-80f, 1000f, 305f), new Vector3(-40f, 1000f, 345f));
				baseState = EnemyBaseLocation.DownSideBridge3;
			}
			else if (randomBaseSelect == 11)
			{
				body.position = RandomVarClass.GetRandomVector3(new Vector3(-180f, 1000f, 105f), new Vector3(-220f, 1000f, 145f));
				baseState = EnemyBaseLocation.DownSideBridge2;
			}
			else if (randomBaseSelect == 12)
			{
				body.position = RandomVarClass.GetRandomVector3(new Vector3(-180f, 1000f, -205f), new Vector3(-220f, 1000f, -245f));
				baseState = EnemyBaseLocation.DownSideBridge1;
			}
		}

		/// <summary>
		/// Five-way Easy table for randomBaseSelectExtra1: 0 ground, 1 UpBridge, 2 up tower, 3
		/// DownBridge, 4 down tower. The ground branch uses the same off-path or strip rule as
		/// FixZombiesOnBases.
		/// </summary>
		public void FixZombiesOnBasesNew1()
		{
			if (randomBaseSelectExtra1 == 0)
			{
				if (SceneEnv.lstslabs.Count > 2)
				{
					randomGroundBaseSelect = RandomVarClass.GetRandomInt(0, 6);
					if (randomGroundBaseSelect <= 1)
					{
						body.position = RandomVarClass.GetRandomVector3(new Vector3(-300f, 1000f, 1300f), new Vector3(300f, 1000f, 1100f));
						generatedOnMainPath = false;
					}
					else
					{
						body.position = RandomVarClass.GetRandomVector3(new Vector3(-25f, 1000f, 1000f), new Vector3(25f, 1000f, 1050f) - new Vector3(0f, 0f, (SceneEnv.lstslabs.Count - 2) * 50));
						generatedOnMainPath = true;
					}
					baseState = EnemyBaseLocation.Ground;
				}
				else
				{
					body.position = RandomVarClass.GetRandomVector3(new Vector3(-300f, 1000f, 1300f), new Vector3(300f, 1000f, 1100f));
					baseState = EnemyBaseLocation.Ground;
				}
			}
			else if (randomBaseSelectExtra1 == 1)
			{
				body.position = RandomVarClass.GetRandomVector3(new Vector3(130f, 1000f, 1020f), new Vector3(170f, 1000f, 650f));
				baseState = EnemyBaseLocation.UpBridge;
			}
			else if (randomBaseSelectExtra1 == 2)
			{
				ChooseRandomUpTowerSelect();
				body.position = SceneEnv.lstUpTowers[randomUpTowerSelect].body.Position + new Vector3(0f, 40f, 0f);
				body.Rotation = new Vector3(0f, -1.57f, 0f);
				baseState = EnemyBaseLocation.UpTower;
				enemyJumpDirection = Direction.Right;
			}
			else if (randomBaseSelectExtra1 == 3)
			{
				body.position = RandomVarClass.GetRandomVector3(new Vector3(-130f, 1000f, -440f), new Vector3(-170f, 1000f, 445f));
				baseState = EnemyBaseLocation.DownBridge;
			}
			else if (randomBaseSelectExtra1 == 4)
			{
				ChooseRandomDownTowerSelect();
				body.position = SceneEnv.lstDownTowers[randomDownTowerSelect].body.Position + new Vector3(0f, 40f, 0f);
				body.Rotation = new Vector3(0f, 1.57f, 0f);
				baseState = EnemyBaseLocation.DownTower;
				enemyJumpDirection = Direction.Left;
			}
		}

		/// <summary>
		/// Expert table for randomBaseSelectExtra2: 0 ground, 1 to 3 all UpBridge, 4 DownBridge.
		/// </summary>
		public void FixZombiesOnBasesNew2()
		{
			if (randomBaseSelectExtra2 == 0)
			{
				if (SceneEnv.lstslabs.Count > 2)
				{
					randomGroundBaseSelect = RandomVarClass.GetRandomInt(0, 6);
					if (randomGroundBaseSelect <= 1)
					{
						body.position = RandomVarClass.GetRandomVector3(new Vector3(-300f, 1000f, 1300f), new Vector3(300f, 1000f, 1100f));
						generatedOnMainPath = false;
					}
					else
					{
						body.position = RandomVarClass.GetRandomVector3(new Vector3(-25f, 1000f, 1000f), new Vector3(25f, 1000f, 1050f) - new Vector3(0f, 0f, (SceneEnv.lstslabs.Count - 2) * 50));
						generatedOnMainPath = true;
					}
					baseState = EnemyBaseLocation.Ground;
				}
				else
				{
					body.position = RandomVarClass.GetRandomVector3(new Vector3(-300f, 1000f, 1300f), new Vector3(300f, 1000f, 1100f));
					baseState = EnemyBaseLocation.Ground;
				}
			}
			else if (randomBaseSelectExtra2 == 1)
			{
				body.position = RandomVarClass.GetRandomVector3(new Vector3(130f, 1000f, 1020f), new Vector3(170f, 1000f, 650f));
				baseState = EnemyBaseLocation.UpBridge;
			}
			else if (randomBaseSelectExtra2 == 2)
			{
				body.position = RandomVarClass.GetRandomVector3(new Vector3(130f, 1000f, 1020f), new Vector3(170f, 1000f, 650f));
				baseState = EnemyBaseLocation.UpBridge;
			}
			else if (randomBaseSelectExtra2 == 3)
			{
				body.position = RandomVarClass.GetRandomVector3(new Vector3(130f, 1000f, 1020f), new Vector3(170f, 1000f, 650f));
				baseState = EnemyBaseLocation.UpBridge;
			}
			else if (randomBaseSelectExtra2 == 4)
			{
				body.position = RandomVarClass.GetRandomVector3(new Vector3(-130f, 1000f, -440f), new Vector3(-170f, 1000f, 445f));
				baseState = EnemyBaseLocation.DownBridge;
			}
		}

		/// <summary>
		/// Killer table for randomBaseSelectExtra3: 0 ground, 1 UpBridge, 2 to 4 all
		/// DownSideBridge2, 5 DownBridge.
		/// </summary>
		public void FixZombiesOnBasesNew3()
		{
			if (randomBaseSelectExtra3 == 0)
			{
				if (SceneEnv.lstslabs.Count > 2)
				{
					randomGroundBaseSelect = RandomVarClass.GetRandomInt(0, 6);
					if (randomGroundBaseSelect <= 1)
					{
						body.position = RandomVarClass.GetRandomVector3(new Vector3(-300f, 1000f, 1300f), new Vector3(300f, 1000f, 1100f));
						generatedOnMainPath = false;
					}
					else
					{
						body.position = RandomVarClass.GetRandomVector3(new Vector3(-25f, 1000f, 1000f), new Vector3(25f, 1000f, 1050f) - new Vector3(0f, 0f, (SceneEnv.lstslabs.Count - 2) * 50));
						generatedOnMainPath = true;
					}
					baseState = EnemyBaseLocation.Ground;
				}
				else
				{
					body.position = RandomVarClass.GetRandomVector3(new Vector3(-300f, 1000f, 1300f), new Vector3(300f, 1000f, 1100f));
					baseState = EnemyBaseLocation.Ground;
				}
			}
			else if (randomBaseSelectExtra3 == 1)
			{
				body.position = RandomVarClass.GetRandomVector3(new Vector3(130f, 1000f, 1020f), new Vector3(170f, 1000f, 650f));
				baseState = EnemyBaseLocation.UpBridge;
			}
			else if (randomBaseSelectExtra3 == 2)
			{
				body.position = RandomVarClass.GetRandomVector3(new Vector3(-180f, 1000f, 105f), new Vector3(-220f, 1000f, 145f));
				baseState = EnemyBaseLocation.DownSideBridge2;
			}
			else if (randomBaseSelectExtra3 == 3)
			{
				body.position = RandomVarClass.GetRandomVector3(new Vector3(-180f, 1000f, 105f), new Vector3(-220f, 1000f, 145f));
				baseState = EnemyBaseLocation.DownSideBridge2;
			}
			else if (randomBaseSelectExtra3 == 4)
			{
				body.position = RandomVarClass.GetRandomVector3(new Vector3(-180f, 1000f, 105f), new Vector3(-220f, 1000f, 145f));
				baseState = EnemyBaseLocation.DownSideBridge2;
			}
			else if (randomBaseSelectExtra3 == 5)
			{
				body.position = RandomVarClass.GetRandomVector3(new Vector3(-130f, 1000f, -440f), new Vector3(-170f, 1000f, 445f));
				baseState = EnemyBaseLocation.DownBridge;
			}
		}

		/// <summary>
		/// Unlocks more up towers as slabs increase: 4 to 5 slabs always give tower 0, and 14 or
		/// more share the widest roll. The result indexes SceneEnv.lstUpTowers directly, so the
		/// towers at those indexes must exist.
		/// </summary>
		public void ChooseRandomUpTowerSelect()
		{
			if (SceneEnv.lstslabs.Count > 3)
			{
				if (SceneEnv.lstslabs.Count > 3 && SceneEnv.lstslabs.Count < 6)
				{
					randomUpTowerSelect = 0;
				}
				else if (SceneEnv.lstslabs.Count >= 6 && SceneEnv.lstslabs.Count < 9)
				{
					randomUpTowerSelect = RandomVarClass.GetRandomInt(0, 2);
				}
				else if (SceneEnv.lstslabs.Count >= 9 && SceneEnv.lstslabs.Count < 12)
				{
					randomUpTowerSelect = RandomVarClass.GetRandomInt(0, 4);
				}
				else if (SceneEnv.lstslabs.Count >= 12 && SceneEnv.lstslabs.Count < 14)
				{
					randomUpTowerSelect = RandomVarClass.GetRandomInt(0, 5);
				}
				else if (SceneEnv.lstslabs.Count >= 14 && SceneEnv.lstslabs.Count < 16)
				{
					randomUpTowerSelect = RandomVarClass.GetRandomInt(0, 6);
				}
				else if (SceneEnv.lstslabs.Count >= 16 && SceneEnv.lstslabs.Count < 18)
				{
					randomUpTowerSelect = RandomVarClass.GetRandomInt(0, 6);
				}
				else
				{
					randomUpTowerSelect = RandomVarClass.GetRandomInt(0, 6);
				}
			}
		}

		/// <summary>
		/// Down towers become available only above 13 slabs, starting with a GetRandomInt(0, 1)
		/// roll at 14 slabs. At 30 or more slabs no band matches and randomDownTowerSelect keeps
		/// its previous value.
		/// </summary>
		public void ChooseRandomDownTowerSelect()
		{
			if (SceneEnv.lstslabs.Count > 13)
			{
				if (SceneEnv.lstslabs.Count > 12 && SceneEnv.lstslabs.Count < 15)
				{
					randomDownTowerSelect = RandomVarClass.GetRandomInt(0, 1);
				}
				else if (SceneEnv.lstslabs.Count >= 15 && SceneEnv.lstslabs.Count < 16)
				{
					randomDownTowerSelect = RandomVarClass.GetRandomInt(0, 2);
				}
				else if (SceneEnv.lstslabs.Count >= 16 && SceneEnv.lstslabs.Count < 18)
				{
					randomDownTowerSelect = RandomVarClass.GetRandomInt(0, 3);
				}
				else if (SceneEnv.lstslabs.Count >= 18 && SceneEnv.lstslabs.Count < 20)
				{
					randomDownTowerSelect = RandomVarClass.GetRandomInt(0, 4);
				}
				else if (SceneEnv.lstslabs.Count >= 20 && SceneEnv.lstslabs.Count < 22)
				{
					randomDownTowerSelect = RandomVarClass.GetRandomInt(0, 4);
				}
				else if (SceneEnv.lstslabs.Count >= 22 && SceneEnv.lstslabs.Count < 24)
				{
					randomDownTowerSelect = RandomVarClass.GetRandomInt(0, 5);
				}
				else if (SceneEnv.lstslabs.Count >= 24 && SceneEnv.lstslabs.Count < 26)
				{
					randomDownTowerSelect = RandomVarClass.GetRandomInt(0, 6);
				}
				else if (SceneEnv.lstslabs.Count >= 26 && SceneEnv.lstslabs.Count < 28)
				{
					randomDownTowerSelect = RandomVarClass.GetRandomInt(0, 7);
				}
				else if (SceneEnv.lstslabs.Count >= 28 && SceneEnv.lstslabs.Count < 30)
				{
					randomDownTowerSelect = RandomVarClass.GetRandomInt(0, 8);
				}
			}
		}

		/// <summary>
		/// Fills current_target_positions for the current baseState. Tower bases match no branch
		/// and keep the old points. Ground enemies spawned on the main path are treated as already
		/// past the default waypoint, so they go straight for slabs and the avatar.
		/// </summary>
		public void ChooseRightTargetPositions()
		{
			if (baseState == EnemyBaseLocation.Ground)
			{
				if (generatedOnMainPath)
				{
					zombieReachedDefaultTargetPos = true;
				}
				else
				{
					zombieReachedDefaultTargetPos = false;
				}
				FindTargetPositions();
			}
			else if (baseState == EnemyBaseLocation.UpBridge)
			{
				// An enemy that arrived through UpSide3 after 12 slabs keeps its reached flags;
				// every other UpBridge entry restarts the route at the half waypoint.
				if (!comingFromUpBridge1After12slabs)
				{
					upZombieReachedDefaultTargetPos = false;
					upZombieReachedHalfTargetPos = false;
				}
				FindTargetPositionsForUp();
			}
			else if (baseState == EnemyBaseLocation.DownBridge)
			{
				downZombieReachedDefaultTargetPos = false;
				downZombieReachedHalfTargetPos = false;
				FindTargetPositionsForDown();
			}
			else if (baseState == EnemyBaseLocation.UpSideBridge1)
			{
				FindTargetPositionsForUpSide1();
			}
			else if (baseState == EnemyBaseLocation.UpSideBridge2)
			{
				FindTargetPositionsForUpSide2();
			}
			else if (baseState == EnemyBaseLocation.UpSideBridge3)
			{
				FindTargetPositionsForUpSide3();
			}
			else if (baseState == EnemyBaseLocation.DownSideBridge1)
			{
				FindTargetPositionsForDownSide1();
			}
			else if (baseState == EnemyBaseLocation.DownSideBridge2)
			{
				FindTargetPositionsForDownSide2();
			}
			else if (baseState == EnemyBaseLocation.DownSideBridge3)
			{
				FindTargetPositionsForDownSide3();
			}
		}

		/// <summary>
		/// Each standing, visible up pillar within 5 units of this enemy starts to fall. Once
		/// movePillar is set the pillar keeps turning on every call, even after the enemy leaves,
		/// until MoveUpPillars marks it Fell; fallen pillars are skipped.
		/// </summary>
		public void UpdateUpPillars()
		{
			for (int i = 0; i < SceneEnv.lstUpPillars.Count; i++)
			{
				if (SceneEnv.lstUpPillars[i].pillarState == PillarState.Standing && SceneEnv.lstUpPillars[i].sceneObject.Visibility != ObjectVisibility.None)
				{
					if (Vector3.Distance(body.position, SceneEnv.lstUpPillars[i].body.Position) <= 5f)
					{
						SceneEnv.lstUpPillars[i].movePillar = true;
					}
					if (SceneEnv.lstUpPillars[i].movePillar)
					{
						// The break sound is played only when another sound name has replaced it,
						// so a falling pillar does not restart the sound on every call.
						if (Engine.GameSound.SoundName != "pillar_break")
						{
							Engine.GameSound.SoundName = "pillar_break";
							Engine.GameSound.PlaySound();
						}
						MoveUpPillars(i);
					}
					SceneEnv.lstUpPillars[i].UpdateWorld();
				}
			}
		}

		/// <summary>
		/// Down-pillar twin of UpdateUpPillars, using the same 5-unit trigger and sound rule.
		/// </summary>
		public void UpdateDownPillars()
		{
			for (int i = 0; i < SceneEnv.lstDownPillars.Count; i++)
			{
				if (SceneEnv.lstDownPillars[i].pillarState == PillarState.Standing && SceneEnv.lstDownPillars[i].sceneObject.Visibility != ObjectVisibility.None)
				{
					if (Vector3.Distance(body.position, SceneEnv.lstDownPillars[i].body.Position) <= 5f)
					{
						SceneEnv.lstDownPillars[i].movePillar = true;
					}
					if (SceneEnv.lstDownPillars[i].movePillar)
					{
						if (Engine.GameSound.SoundName != "pillar_break")
						{
							Engine.GameSound.SoundName = "pillar_break";
							Engine.GameSound.PlaySound();
						}
						MoveDownPillars(i);
					}
					SceneEnv.lstDownPillars[i].UpdateWorld();
				}
			}
		}

		/// <summary>
		/// Turns the pillar 0.02 rad back in Z per call. At 0.4 or below it snaps to
		/// downPillarFellFinalRotation, stops, and is marked Fell.
		/// </summary>
		public void MoveDownPillars(int num)
		{
			SceneEnv.lstDownPillars[num].body.EulerRotation -= downPillarRotationIncr;
			if (SceneEnv.lstDownPillars[num].body.EulerRotation.Z <= 0.4f)
			{
				SceneEnv.lstDownPillars[num].movePillar = false;
				SceneEnv.lstDownPillars[num].body.EulerRotation = downPillarFellFinalRotation;
				SceneEnv.lstDownPillars[num].pillarState = PillarState.Fell;
				SceneEnv.lstDownPillars[num].UpdateWorld();
			}
		}
		/// <summary>
		/// Turns the pillar 0.02 rad forward in Z per call. At 3.1 or above it snaps to 3.14 and is
		/// marked Fell; starting from Z 0 that takes 155 calls.
		/// </summary>
		public void MoveUpPillars(int num)
		{
			SceneEnv.lstUpPillars[num].body.EulerRotation += upPillarRotationIncr;
			if (SceneEnv.lstUpPillars[num].body.EulerRotation.Z >= 3.1f)
			{
				SceneEnv.lstUpPillars[num].movePillar = false;
				SceneEnv.lstUpPillars[num].body.EulerRotation = upPillarFellFinalRotation;
				SceneEnv.lstUpPillars[num].pillarState = PillarState.Fell;
				SceneEnv.lstUpPillars[num].UpdateWorld();
			}
		}

		/// <summary>
		/// Moves the shared Avatar 0.15 per call toward avatar_TargetPos while a move is requested
		/// and the avatar has not arrived. Inside 1 unit it snaps to the target, clears moveAvatar
		/// and sets avatarMoved. The 1-unit test also keeps the normalized vector away from zero
		/// length. A 50-unit move takes about 327 calls.
		/// </summary>
		private void MoveAvatar()
		{
			if (SceneEnv.moveAvatar && !SceneEnv.AvatarReachedFinalDestination)
			{
				if (Vector3.Distance(SceneEnv.Avatar.body.Position, SceneEnv.avatar_TargetPos) >= 1f)
				{
					SceneEnv.Avatar.body.Position += Vector3.Normalize(SceneEnv.avatar_TargetPos - SceneEnv.Avatar.body.Position) * 0.15f;
					SceneEnv.Avatar.UpdateWorld();
				}
				else
				{
					SceneEnv.Avatar.body.Position = SceneEnv.avatar_TargetPos;
					SceneEnv.Avatar.UpdateWorld();
					SceneEnv.moveAvatar = false;
					SceneEnv.avatarMoved = true;
				}
			}
		}

		/// <summary>
		/// Copies one of the three candidate points into target. 0 picks center and counts as
		/// attacking the avatar; 1 and 2 pick wall1 or wall2 and record the side. Any other roll
		/// leaves target as it was.
		/// </summary>
		private void FindNewTarget()
		{
			randomVal = RandomVarClass.GetRandomInt(0, 3);
			switch (randomVal)
			{
			case 0:
				target.targetPos = current_target_positions.center;
				target.avatarPlace = AvatarPlaceOnSlab.Center;
				attakingAvatar = true;
				break;
			case 1:
				target.targetPos = current_target_positions.wall1;
				target.avatarPlace = AvatarPlaceOnSlab.Side1;
				attakingAvatar = false;
				break;
			case 2:
				target.targetPos = current_target_positions.wall2;
				target.avatarPlace = AvatarPlaceOnSlab.Side2;
				attakingAvatar = false;
				break;
			}
		}

		/// <summary>
		/// Refreshes targets only for Ground and UpBridge enemies; any other base leaves
		/// current_target_positions unchanged.
		/// </summary>
		private void FindTargetPositionsForAll()
		{
			if (baseState == EnemyBaseLocation.Ground)
			{
				FindTargetPositions();
			}
			else if (baseState == EnemyBaseLocation.UpBridge)
			{
				FindTargetPositionsForUp();
			}
		}

		/// <summary>
		/// Sets the up-bridge route. The full waypoint is a slab, and the half waypoint lies 150
		/// further along +X, beside it. For example, with 5 slabs and randomDefaultHalfFullUpNum 0,
		/// the full waypoint is slab 4's position, the half waypoint that plus (150,0,0), and
		/// upZombieDefaultSlabNumber is 4. With 1 or 2 slabs the last slab is always used; with
		/// none the initial values are restored and the slab number is left unchanged.
		/// </summary>
		private void CalculateDefaultHalfFullTargetsForUp()
		{
			if (SceneEnv.lstslabs.Count > 0)
			{
				if (SceneEnv.lstslabs.Count < 13)
				{
					if (SceneEnv.lstslabs.Count > 2)
					{
						if (randomDefaultHalfFullUpNum == 0)
						{
							defaultUpTargetPos = SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].body.Position;
							defaultUpHalfTargetPos = defaultUpTargetPos + new Vector3(150f, 0f, 0f);
							upZombieDefaultSlabNumber = SceneEnv.lstslabs.Count - 1;
						}
						else
						{
							defaultUpTargetPos = SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 2].body.Position;
							defaultUpHalfTargetPos = defaultUpTargetPos + new Vector3(150f, 0f, 0f);
							upZombieDefaultSlabNumber = SceneEnv.lstslabs.Count - 2;
						}
					}
					else
					{
						defaultUpTargetPos = SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].body.Position;
						defaultUpHalfTargetPos = defaultUpTargetPos + new Vector3(150f, 0f, 0f);
						upZombieDefaultSlabNumber = SceneEnv.lstslabs.Count - 1;
					}
				}
				else
				{
					// From 13 slabs the route is fixed at up slab 12: its position is the half
					// waypoint, and the full waypoint lies 150 toward -X, on the main path.
					defaultUpTargetPos = SceneEnv.lstUpSlabs[12].body.Position - new Vector3(150f, 0f, 0f);
					defaultUpHalfTargetPos = SceneEnv.lstUpSlabs[12].body.Position;
					upZombieDefaultSlabNumber = 12;
				}
			}
			else
			{
				defaultUpHalfTargetPos = new Vector3(150f, 1000f, 1075f);
				defaultUpTargetPos = new Vector3(0f, 1000f, 1060f);
			}
		}

		/// <summary>
		/// Sets the down-bridge route. At 30 or more slabs, or after arrival, it leads to
		/// avatarFDVec with the half waypoint 150 toward -X. With 10 to 29 slabs it uses the last
		/// or second-to-last slab according to randomDefaultHalfFullDownNum. Below 10, both
		/// waypoints are down slab 20 and downZombieDefaultSlabNumber is not updated.
		/// </summary>
		private void CalculateDefaultHalfFullTargetsForDown()
		{
			if (SceneEnv.lstslabs.Count > 29 || SceneEnv.AvatarReachedFinalDestination)
			{
				defaultDownTargetPos = SceneEnv.avatarFDVec;
				defaultDownHalfTargetPos = SceneEnv.avatarFDVec - new Vector3(150f, 0f, 0f);
			}
			else
			{
				if (SceneEnv.lstslabs.Count >= 10)
				{
					if (randomDefaultHalfFullDownNum == 0)
					{
						defaultDownTargetPos = SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].body.Position;
						defaultDownHalfTargetPos = defaultDownTargetPos - new Vector3(150f, 0f, 0f);
						downZombieDefaultSlabNumber = SceneEnv.lstslabs.Count - 1;
					}
					else
					{
						defaultDownTargetPos = SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 2].body.Position;
						defaultDownHalfTargetPos = defaultDownTargetPos - new Vector3(150f, 0f, 0f);
						downZombieDefaultSlabNumber = SceneEnv.lstslabs.Count - 2;
					}
				}
				else
				{
					defaultDownTargetPos = SceneEnv.lstDownSlabs[20].body.Position;
					defaultDownHalfTargetPos = SceneEnv.lstDownSlabs[20].body.Position;
				}
			}
		}

		/// <summary>
		/// Ground targeting without the slab-strength check. Once past the default waypoint, center
		/// is the avatar and the walls flank the last slab with health, or the slab before it after
		/// a coin roll when its index is above 2. Before that, all three points are
		/// defaultTargetPos; with no slabs, all three are the avatar.
		/// </summary>
		private void FindTargetPositionsBackup()
		{
			if (SceneEnv.lstslabs.Count > 0)
			{
				lastSlabWithHealth = ReturnTheSlabWithHealth();
				if (lastSlabWithHealth >= 0 && zombieReachedDefaultTargetPos)
				{
					if (lastSlabWithHealth > 2)
					{
						randomTargetNoForAttackingSlabs = RandomVarClass.GetRandomInt(0, 2);
						if (randomTargetNoForAttackingSlabs == 0)
						{
							current_target_positions.center = SceneEnv.Avatar.body.Position;
							// The wall offsets both put the point 30 forward in Z and 25 to either
							// side. A slab at (0,1000,500) gives wall1 (25,1000,530) and wall2
							// (-25,1000,530).
							current_target_positions.wall1 = SceneEnv.lstslabs[lastSlabWithHealth].body.Position + new Vector3(25f, 0f, 30f);
							current_target_positions.wall2 = SceneEnv.lstslabs[lastSlabWithHealth].body.Position - new Vector3(25f, 0f, -30f);
						}
						else
						{
							current_target_positions.center = SceneEnv.Avatar.body.Position;
							current_target_positions.wall1 = SceneEnv.lstslabs[lastSlabWithHealth - 1].body.Position + new Vector3(25f, 0f, 30f);
							current_target_positions.wall2 = SceneEnv.lstslabs[lastSlabWithHealth - 1].body.Position - new Vector3(25f, 0f, -30f);
						}
					}
					else
					{
						current_target_positions.center = SceneEnv.Avatar.body.Position;
						current_target_positions.wall1 = SceneEnv.lstslabs[lastSlabWithHealth].body.Position + new Vector3(25f, 0f, 30f);
						current_target_positions.wall2 = SceneEnv.lstslabs[lastSlabWithHealth].body.Position - new Vector3(25f, 0f, -30f);
					}
				}
				else
				{
					current_target_positions.center = defaultTargetPos;
					current_target_positions.wall1 = defaultTargetPos;
					current_target_positions.wall2 = defaultTargetPos;
				}
			}
			else
			{
				current_target_positions.center = SceneEnv.Avatar.body.Position;
				current_target_positions.wall1 = SceneEnv.Avatar.body.Position;
				current_target_positions.wall2 = SceneEnv.Avatar.body.Position;
			}
		}

		/// <summary>
		/// Main ground targeting. It first sets isTargetOnSlabs from the last slab with
		/// non-negative health being above 50. An enemy not yet past the default waypoint then
		/// heads for the avatar when the slabs are weak, or for defaultTargetPos when they are
		/// strong. Once past it, center is the avatar and the walls flank a slab. After the
		/// avatar's arrival the walls stay on a slab only with 30 or more slabs, and otherwise
		/// everything points at the avatar.
		/// </summary>
		private void FindTargetPositions()
		{
			if (SceneEnv.lstslabs.Count > 0)
			{
				lastSlabWithHealth = ReturnTheSlabWithHealth();
				if (lastSlabWithHealth >= 0)
				{
					if (SceneEnv.lstslabs[lastSlabWithHealth].SlabHealth > 50f)
					{
						isTargetOnSlabs = true;
					}
					else
					{
						isTargetOnSlabs = false;
					}
				}
				else
				{
					isTargetOnSlabs = false;
				}
				if (lastSlabWithHealth >= 0 && zombieReachedDefaultTargetPos)
				{
					// Above index 2 a coin roll may target the walls of the slab before the last
					// healthy one; the index test keeps lastSlabWithHealth - 1 at 2 or more.
					if (lastSlabWithHealth > 2)
					{
						if (!SceneEnv.AvatarReachedFinalDestination)
						{
							randomTargetNoForAttackingSlabs = RandomVarClass.GetRandomInt(0, 2);
							if (randomTargetNoForAttackingSlabs == 0)
							{
								current_target_positions.center = SceneEnv.Avatar.body.Position;
								current_target_positions.wall1 = SceneEnv.lstslabs[lastSlabWithHealth].body.Position + new Vector3(25f, 0f, 30f);
								current_target_positions.wall2 = SceneEnv.lstslabs[lastSlabWithHealth].body.Position - new Vector3(25f, 0f, -30f);
							}
							else
							{
								current_target_positions.center = SceneEnv.Avatar.body.Position;
								current_target_positions.wall1 = SceneEnv.lstslabs[lastSlabWithHealth - 1].body.Position + new Vector3(25f, 0f, 30f);
								current_target_positions.wall2 = SceneEnv.lstslabs[lastSlabWithHealth - 1].body.Position - new Vector3(25f, 0f, -30f);
							}
						}
						//this is for avatar reached top to scream and other avatar came from above would attack
						else
						{
							if (SceneEnv.lstslabs.Count > 29)
							{
								current_target_positions.center = SceneEnv.Avatar.body.Position;
								current_target_positions.wall1 = SceneEnv.lstslabs[lastSlabWithHealth].body.Position + new Vector3(25f, 0f, 30f);
								current_target_positions.wall2 = SceneEnv.lstslabs[lastSlabWithHealth].body.Position - new Vector3(25f, 0f, -30f);
							}
							else
							{
								current_target_positions.center = SceneEnv.Avatar.body.Position;
								current_target_positions.wall1 = SceneEnv.Avatar.body.Position;
								current_target_positions.wall2 = SceneEnv.Avatar.body.Position;
							}
						}
					}
					else
					{
						if (!SceneEnv.AvatarReachedFinalDestination)
						{
							current_target_positions.center = SceneEnv.Avatar.body.Position;
							current_target_positions.wall1 = SceneEnv.lstslabs[lastSlabWithHealth].body.Position + new Vector3(25f, 0f, 30f);
							current_target_positions.wall2 = SceneEnv.lstslabs[lastSlabWithHealth].body.Position - new Vector3(25f, 0f, -30f);
						}
						else
						{
							current_target_positions.center = SceneEnv.Avatar.body.Position;
							current_target_positions.wall1 = SceneEnv.Avatar.body.Position;
							current_target_positions.wall2 = SceneEnv.Avatar.body.Position;
						}
					}
				}
				else
				{
					if (!isTargetOnSlabs)
					{
						current_target_positions.center = SceneEnv.Avatar.body.Position;
						current_target_positions.wall1 = SceneEnv.Avatar.body.Position;
						current_target_positions.wall2 = SceneEnv.Avatar.body.Position;
					}
					else
					{
						current_target_positions.center = defaultTargetPos;
						current_target_positions.wall1 = defaultTargetPos;
						current_target_positions.wall2 = defaultTargetPos;
					}
				}
			}
			else
			{
				// With no slabs the flag is forced false, so only the avatar branch below can run.
				isTargetOnSlabs = false;
				if (!isTargetOnSlabs)
				{
					current_target_positions.center = SceneEnv.Avatar.body.Position;
					current_target_positions.wall1 = SceneEnv.Avatar.body.Position;
					current_target_positions.wall2 = SceneEnv.Avatar.body.Position;
				}
				else
				{
					current_target_positions.center = defaultTargetPos;
					current_target_positions.wall1 = defaultTargetPos;
					current_target_positions.wall2 = defaultTargetPos;
				}
			}
		}

		/// <summary>
		/// Variant that reads the slab's health field rather than SlabHealth. After the default
		/// waypoint it keeps slab-wall targets only when the avatar has arrived and there are at
		/// least 29 slabs; otherwise every point is the avatar.
		/// </summary>
		private void FindTargetPositionsBackUp()
		{
			if (SceneEnv.lstslabs.Count > 0)
			{
				lastSlabWithHealth = ReturnTheSlabWithHealth();
				if (lastSlabWithHealth >= 0)
				{
					if (SceneEnv.lstslabs[lastSlabWithHealth].health > 50f)
					{
						isTargetOnSlabs = true;
					}
					else
					{
						isTargetOnSlabs = false;
					}
				}
				else
				{
					isTargetOnSlabs = false;
				}
				if (lastSlabWithHealth >= 0 && zombieReachedDefaultTargetPos)
				{
					if (lastSlabWithHealth > 2)
					{
						randomTargetNoForAttackingSlabs = RandomVarClass.GetRandomInt(0, 2);
						if (randomTargetNoForAttackingSlabs == 0)
						{
							current_target_positions.center = SceneEnv.Avatar.body.Position;
							if (SceneEnv.AvatarReachedFinalDestination && SceneEnv.lstslabs.Count >= 29)
							{
								current_target_positions.wall1 = SceneEnv.lstslabs[lastSlabWithHealth].body.Position + new Vector3(25f, 0f, 30f);
								current_target_positions.wall2 = SceneEnv.lstslabs[lastSlabWithHealth].body.Position - new Vector3(25f, 0f, -30f);
							}
							else
							{
								current_target_positions.wall1 = SceneEnv.Avatar.body.Position;
								current_target_positions.wall2 = SceneEnv.Avatar.body.Position;
							}
						}
						else
						{
							current_target_positions.center = SceneEnv.Avatar.body.Position;
							if (SceneEnv.AvatarReachedFinalDestination && SceneEnv.lstslabs.Count >= 29)
							{
								current_target_positions.wall1 = SceneEnv.lstslabs[lastSlabWithHealth].body.Position + new Vector3(25f, 0f, 30f);
								current_target_positions.wall2 = SceneEnv.lstslabs[lastSlabWithHealth].body.Position - new Vector3(25f, 0f, -30f);
							}
							else
							{
								current_target_positions.wall1 = SceneEnv.Avatar.body.Position;
								current_target_positions.wall2 = SceneEnv.Avatar.body.Position;
							}
						}
					}
					else
					{
						current_target_positions.center = SceneEnv.Avatar.body.Position;
						if (SceneEnv.AvatarReachedFinalDestination && SceneEnv.lstslabs.Count >= 29)
						{
							current_target_positions.wall1 = SceneEnv.lstslabs[lastSlabWithHealth].body.Position + new Vector3(25f, 0f, 30f);
							current_target_positions.wall2 = SceneEnv.lstslabs[lastSlabWithHealth].body.Position - new Vector3(25f, 0f, -30f);
						}
						else
						{
							current_target_positions.wall1 = SceneEnv.Avatar.body.Position;
							current_target_positions.wall2 = SceneEnv.Avatar.body.Position;
						}
					}
				}
				else
				{
					if (!isTargetOnSlabs)
					{
						current_target_positions.center = SceneEnv.Avatar.body.Position;
						current_target_positions.wall1 = SceneEnv.Avatar.body.Position;
						current_target_positions.wall2 = SceneEnv.Avatar.body.Position;
					}
					else
					{
						current_target_positions.center = defaultTargetPos;
						current_target_positions.wall1 = defaultTargetPos;
						current_target_positions.wall2 = defaultTargetPos;
					}
				}
			}
			else
			{
				isTargetOnSlabs = false;
				if (!isTargetOnSlabs)
				{
					current_target_positions.center = SceneEnv.Avatar.body.Position;
					current_target_positions.wall1 = SceneEnv.Avatar.body.Position;
					current_target_positions.wall2 = SceneEnv.Avatar.body.Position;
				}
				else
				{
					current_target_positions.center = defaultTargetPos;
					current_target_positions.wall1 = defaultTargetPos;
					current_target_positions.wall2 = defaultTargetPos;
				}
			}
		}

		/// <summary>
		/// Scans from the newest slab back and returns the highest index whose SlabHealth is 0 or
		/// more, so a slab at exactly 0 still counts. Healths [80, 40, -0.01] give 1; an empty list
		/// or all-negative healths give -1.
		/// </summary>
		private int ReturnTheSlabWithHealth()
		{
			for (int num = SceneEnv.lstslabs.Count - 1; num >= 0; num--)
			{
				if (SceneEnv.lstslabs[num].SlabHealth >= 0f)
				{
					return num;
				}
			}
			return -1;
		}

		/// <summary>
		/// Easy never sends up-bridge enemies after AvatarOne. Expert and Killer roll for it, and
		/// after the avatar's arrival they always do. This must run before
		/// ChooseRightTargetPositions; MoveDownEnemy and the tower movers skip it on respawn, so
		/// the previous value carries over.
		/// </summary>
		private void DecideWhetherToAttackAvatarOne()
		{
			if (SceneEnv.gameTheme == GameTheme.Easy)
			{
				attackAvatarOnUpSlabs = 0;
			}
			else if (SceneEnv.gameTheme == GameTheme.Expert || SceneEnv.gameTheme == GameTheme.Killer)
			{
				if (!SceneEnv.AvatarReachedFinalDestination)
				{
					attackAvatarOnUpSlabs = RandomVarClass.GetRandomInt(0, 2);
				}
				else
				{
					attackAvatarOnUpSlabs = 1;
				}
			}
		}

		/// <summary>
		/// Turns attackAvatarOnUpSlabs into decidedToAttackAvatarOnSlabs and fills the targets.
		/// With no small bridges bought, a chaser goes straight to AvatarOne. Otherwise it goes
		/// first to avatarOneStartingPostion and, once avatarOnesDefaultPositionReached is set, to
		/// AvatarOne's live position. Non-chasers walk the half waypoint, then the full one.
		/// </summary>
		private void FindTargetPositionsForUp()
		{
			if (attackAvatarOnUpSlabs == 0)
			{
				decidedToAttackAvatarOnSlabs = false;
			}
			else
			{
				decidedToAttackAvatarOnSlabs = true;
			}
			if (decidedToAttackAvatarOnSlabs)
			{
				if (!(SceneEnv.NoOfSmallBridgesBought > 0))
				{
					current_target_positions.center = SceneEnv.AvatarOne.body.Position;
					current_target_positions.wall1 = SceneEnv.AvatarOne.body.Position;
					current_target_positions.wall2 = SceneEnv.AvatarOne.body.Position;
				}
				else
				{
					if (!avatarOnesDefaultPositionReached)
					{
						current_target_positions.center = SceneEnv.avatarOneStartingPostion;
						current_target_positions.wall1 = SceneEnv.avatarOneStartingPostion;
						current_target_positions.wall2 = SceneEnv.avatarOneStartingPostion;
					}
					else
					{
						current_target_positions.center = SceneEnv.AvatarOne.body.Position;
						current_target_positions.wall1 = SceneEnv.AvatarOne.body.Position;
						current_target_positions.wall2 = SceneEnv.AvatarOne.body.Position;
					}
				}
			}
			else
			{
				if (!upZombieReachedHalfTargetPos)
				{
					current_target_positions.center = defaultUpHalfTargetPos;
					current_target_positions.wall1 = defaultUpHalfTargetPos;
					current_target_positions.wall2 = defaultUpHalfTargetPos;
				}
				else
				{
					current_target_positions.center = defaultUpTargetPos;
					current_target_positions.wall1 = defaultUpTargetPos;
					current_target_positions.wall2 = defaultUpTargetPos;
				}
			}
		}

		/// <summary>
		/// Up targeting that rolls the AvatarOne decision itself on each call. Once the full
		/// waypoint is reached with slabs present, it aims at the last slab and its walls;
		/// otherwise it aims at the half or full waypoint, or at AvatarOne or avatarOneTarget when
		/// chasing.
		/// </summary>
		private void FindTargetPositionsForUpOld()
		{
			if (SceneEnv.lstslabs.Count > 0)
			{
				if (upZombieReachedDefaultTargetPos)
				{
					current_target_positions.center = SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].body.Position;
					current_target_positions.wall1 = SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].body.Position + new Vector3(25f, 0f, 30f);
					current_target_positions.wall2 = SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].body.Position - new Vector3(25f, 0f, -30f);
				}
				else
				{
					if (SceneEnv.gameTheme == GameTheme.Easy)
					{
						attackAvatarOnUpSlabs = 0;
					}
					else if (SceneEnv.gameTheme == GameTheme.Expert || SceneEnv.gameTheme == GameTheme.Killer)
					{
						attackAvatarOnUpSlabs = RandomVarClass.GetRandomInt(0, 2);
					}
					if (attackAvatarOnUpSlabs == 0)
					{
						decidedToAttackAvatarOnSlabs = false;
						if (!upZombieReachedHalfTargetPos)
						{
							current_target_positions.center = defaultUpHalfTargetPos;
							current_target_positions.wall1 = defaultUpHalfTargetPos;
							current_target_positions.wall2 = defaultUpHalfTargetPos;
						}
						else if (!upZombieReachedDefaultTargetPos)
						{
							current_target_positions.center = defaultUpTargetPos;
							current_target_positions.wall1 = defaultUpTargetPos;
							current_target_positions.wall2 = defaultUpTargetPos;
						}
					}
					else
					{
						decidedToAttackAvatarOnSlabs = true;
						if (!SceneEnv.avatarOneTargetSet)
						{
							current_target_positions.center = SceneEnv.AvatarOne.body.Position;
							current_target_positions.wall1 = SceneEnv.AvatarOne.body.Position;
							current_target_positions.wall2 = SceneEnv.AvatarOne.body.Position;
						}
						else
						{
							current_target_positions.center = SceneEnv.avatarOneTarget;
							current_target_positions.wall1 = SceneEnv.avatarOneTarget;
							current_target_positions.wall2 = SceneEnv.avatarOneTarget;
						}
					}
				}
			}
			else
			{
				if (SceneEnv.gameTheme == GameTheme.Easy)
				{
					attackAvatarOnUpSlabs = 0;
				}
				else if (SceneEnv.gameTheme == GameTheme.Expert || SceneEnv.gameTheme == GameTheme.Killer)
				{
					attackAvatarOnUpSlabs = RandomVarClass.GetRandomInt(0, 2);
				}
				if (attackAvatarOnUpSlabs == 0)
				{
					decidedToAttackAvatarOnSlabs = false;
					if (!upZombieReachedHalfTargetPos)
					{
						current_target_positions.center = defaultUpHalfTargetPos;
						current_target_positions.wall1 = defaultUpHalfTargetPos;
						current_target_positions.wall2 = defaultUpHalfTargetPos;
					}
					else if (!upZombieReachedDefaultTargetPos)
					{
						current_target_positions.center = defaultUpTargetPos;
						current_target_positions.wall1 = defaultUpTargetPos;
						current_target_positions.wall2 = defaultUpTargetPos;
					}
					else
					{
						current_target_positions.center = defaultTargetPos;
						current_target_positions.wall1 = defaultTargetPos;
						current_target_positions.wall2 = defaultTargetPos;
					}
				}
				else
				{
					decidedToAttackAvatarOnSlabs = true;
					if (!SceneEnv.avatarOneTargetSet)
					{
						current_target_positions.center = SceneEnv.AvatarOne.body.Position;
						current_target_positions.wall1 = SceneEnv.AvatarOne.body.Position;
						current_target_positions.wall2 = SceneEnv.AvatarOne.body.Position;
					}
					else
					{
						current_target_positions.center = SceneEnv.avatarOneTarget;
						current_target_positions.wall1 = SceneEnv.avatarOneTarget;
						current_target_positions.wall2 = SceneEnv.avatarOneTarget;
					}
				}
			}
		}

		/// <summary>
		/// Like FindTargetPositionsForUpOld. With more than 3 slabs and the full waypoint reached,
		/// it targets the last slab while that slab's health is above 0, and the second-to-last
		/// otherwise; the Count - 2 test is always true inside this branch.
		/// </summary>
		private void FindTargetPositionsForUpForBackup()
		{
			if (SceneEnv.lstslabs.Count > 3)
			{
				if (SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].SlabHealth > 0f && upZombieReachedDefaultTargetPos)
				{
					current_target_positions.center = SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].body.Position;
					current_target_positions.wall1 = SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].body.Position + new Vector3(25f, 0f, 30f);
					current_target_positions.wall2 = SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].body.Position - new Vector3(25f, 0f, -30f);
					return;
				}
				if (SceneEnv.lstslabs.Count - 2 >= 0 && upZombieReachedDefaultTargetPos)
				{
					current_target_positions.center = SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 2].body.Position;
					current_target_positions.wall1 = SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 2].body.Position + new Vector3(25f, 0f, 30f);
					current_target_positions.wall2 = SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 2].body.Position - new Vector3(25f, 0f, -30f);
					return;
				}
				if (SceneEnv.gameTheme == GameTheme.Easy)
				{
					attackAvatarOnUpSlabs = 0;
				}
				else if (SceneEnv.gameTheme == GameTheme.Expert || SceneEnv.gameTheme == GameTheme.Killer)
				{
					attackAvatarOnUpSlabs = RandomVarClass.GetRandomInt(0, 2);
				}
				if (attackAvatarOnUpSlabs == 0)
				{
					decidedToAttackAvatarOnSlabs = false;
					if (!upZombieReachedHalfTargetPos)
					{
						current_target_positions.center = defaultUpHalfTargetPos;
						current_target_positions.wall1 = defaultUpHalfTargetPos;
						current_target_positions.wall2 = defaultUpHalfTargetPos;
					}
					else if (!upZombieReachedDefaultTargetPos)
					{
						current_target_positions.center = defaultUpTargetPos;
						current_target_positions.wall1 = defaultUpTargetPos;
						current_target_positions.wall2 = defaultUpTargetPos;
					}
					return;
				}
				decidedToAttackAvatarOnSlabs = true;
				if (!SceneEnv.avatarOneTargetSet)
				{
					current_target_positions.center = SceneEnv.AvatarOne.body.Position;
					current_target_positions.wall1 = SceneEnv.AvatarOne.body.Position;
					current_target_positions.wall2 = SceneEnv.AvatarOne.body.Position;
				}
				else
				{
					current_target_positions.center = SceneEnv.avatarOneTarget;
					current_target_positions.wall1 = SceneEnv.avatarOneTarget;
					current_target_positions.wall2 = SceneEnv.avatarOneTarget;
				}
			}
			else
			{
				if (SceneEnv.gameTheme == GameTheme.Easy)
				{
					attackAvatarOnUpSlabs = 0;
				}
				else if (SceneEnv.gameTheme == GameTheme.Expert || SceneEnv.gameTheme == GameTheme.Killer)
				{
					attackAvatarOnUpSlabs = RandomVarClass.GetRandomInt(0, 2);
				}
				if (attackAvatarOnUpSlabs == 0)
				{
					decidedToAttackAvatarOnSlabs = false;
					if (!upZombieReachedHalfTargetPos)
					{
						current_target_positions.center = defaultUpHalfTargetPos;
						current_target_positions.wall1 = defaultUpHalfTargetPos;
						current_target_positions.wall2 = defaultUpHalfTargetPos;
					}
					else if (!upZombieReachedDefaultTargetPos)
					{
						current_target_positions.center = defaultUpTargetPos;
						current_target_positions.wall1 = defaultUpTargetPos;
						current_target_positions.wall2 = defaultUpTargetPos;
					}
					else
					{
						current_target_positions.center = defaultTargetPos;
						current_target_positions.wall1 = defaultTargetPos;
						current_target_positions.wall2 = defaultTargetPos;
					}
				}
				else
				{
					decidedToAttackAvatarOnSlabs = true;
					if (!SceneEnv.avatarOneTargetSet)
					{
						current_target_positions.center = SceneEnv.AvatarOne.body.Position;
						current_target_positions.wall1 = SceneEnv.AvatarOne.body.Position;
						current_target_positions.wall2 = SceneEnv.AvatarOne.body.Position;
					}
					else
					{
						current_target_positions.center = SceneEnv.avatarOneTarget;
						current_target_positions.wall1 = SceneEnv.avatarOneTarget;
						current_target_positions.wall2 = SceneEnv.avatarOneTarget;
					}
				}
			}
		}

		/// <summary>
		/// Side bridges 1 and 2 have one fixed target each; reaching it hands the enemy over to the
		/// up bridge.
		/// </summary>
		private void FindTargetPositionsForUpSide1()
		{
			current_target_positions.center = defaultUpSide1TargetPos;
			current_target_positions.wall1 = defaultUpSide1TargetPos;
			current_target_positions.wall2 = defaultUpSide1TargetPos;
		}

		private void FindTargetPositionsForUpSide2()
		{
			current_target_positions.center = defaultUpSide2TargetPos;
			current_target_positions.wall1 = defaultUpSide2TargetPos;
			current_target_positions.wall2 = defaultUpSide2TargetPos;
		}

		/// <summary>
		/// Below 13 slabs UpSide3 walks to its side point and then joins the up bridge. From 13
		/// slabs it walks to the main-path point and becomes a ground attacker.
		/// </summary>
		private void FindTargetPositionsForUpSide3()
		{
			if (SceneEnv.lstslabs.Count < 13)
			{
				current_target_positions.center = defaultUpSide3TargetPos;
				current_target_positions.wall1 = defaultUpSide3TargetPos;
				current_target_positions.wall2 = defaultUpSide3TargetPos;
			}
			else
			{
				current_target_positions.center = defaultUpside3Target1Pos;
				current_target_positions.wall1 = defaultUpside3Target1Pos;
				current_target_positions.wall2 = defaultUpside3Target1Pos;
			}
		}

		private void FindTargetPositionsForDownSide1()
		{
			current_target_positions.center = defaultDownSide1TargetPos;
			current_target_positions.wall1 = defaultDownSide1TargetPos;
			current_target_positions.wall2 = defaultDownSide1TargetPos;
		}

		/// <summary>
		/// Decides whether a DownSide2 enemy goes after AvatarTwo. Easy and Expert never do. Killer
		/// always does below 10 slabs, rolls from 10 slabs, and always does after the avatar's
		/// arrival. It attacks only while avatarTwoHealth is 0 or more, starting at
		/// avatarTwoDefaultStartPosition; otherwise it heads for the side target.
		/// </summary>
		private void FindTargetPositionsForDownSide2()
		{
			if (SceneEnv.gameTheme == GameTheme.Easy || SceneEnv.gameTheme == GameTheme.Expert)
			{
				attackAvatarTwoOnSlabs = 0;
			}
			else if (SceneEnv.gameTheme == GameTheme.Killer)
			{
				if (SceneEnv.lstslabs.Count >= 10)
				{
					if (!SceneEnv.AvatarReachedFinalDestination)
					{
						attackAvatarTwoOnSlabs = RandomVarClass.GetRandomInt(0, 2);
					}
					else
					{
						attackAvatarTwoOnSlabs = 1;
					}
				}
				else
				{
					attackAvatarTwoOnSlabs = 1;
				}
			}
			if (attackAvatarTwoOnSlabs == 0)
			{
				decidedToAttackAvatarTwoOnSlabs = false;
				current_target_positions.center = defaultDownSide2TargetPos;
				current_target_positions.wall1 = defaultDownSide2TargetPos;
				current_target_positions.wall2 = defaultDownSide2TargetPos;
			}
			else
			{
				if (SceneEnv.avatarTwoHealth >= 0f)
				{
					decidedToAttackAvatarTwoOnSlabs = true;
					current_target_positions.center = SceneEnv.avatarTwoDefaultStartPosition;
					current_target_positions.wall1 = SceneEnv.avatarTwoDefaultStartPosition;
					current_target_positions.wall2 = SceneEnv.avatarTwoDefaultStartPosition;
				}
				else
				{
					decidedToAttackAvatarTwoOnSlabs = false;
					current_target_positions.center = defaultDownSide2TargetPos;
					current_target_positions.wall1 = defaultDownSide2TargetPos;
					current_target_positions.wall2 = defaultDownSide2TargetPos;
				}
			}
		}

		/// <summary>
		/// While chasing, all three points follow AvatarTwo's current position; it is called again
		/// each time the enemy reaches its last copy of that position.
		/// </summary>
		private void FindNewTargetForAvatarChasingOfDownSide2()
		{
			if (decidedToAttackAvatarTwoOnSlabs)
			{
				current_target_positions.center = SceneEnv.AvatarTwo.body.Position;
				current_target_positions.wall1 = SceneEnv.AvatarTwo.body.Position;
				current_target_positions.wall2 = SceneEnv.AvatarTwo.body.Position;
			}
		}

		/// <summary>
		/// While retracing, all three points are AvatarTwo's start position, where the enemy goes
		/// back to before it leaves the chase.
		/// </summary>
		private void FindNewTargetForAvatarRetracingBackofDownSide2()
		{
			if (retracingFromAvatarTwoBack)
			{
				current_target_positions.center = SceneEnv.avatarTwoDefaultStartPosition;
				current_target_positions.wall1 = SceneEnv.avatarTwoDefaultStartPosition;
				current_target_positions.wall2 = SceneEnv.avatarTwoDefaultStartPosition;
			}
		}

		/// <summary>
		/// DownSide3 moves from its side point to the main-path point once 15 or more slabs exist,
		/// matching the hand-off in MoveDownSide3Enemy.
		/// </summary>
		private void FindTargetPositionsForDownSide3()
		{
			if (SceneEnv.lstslabs.Count < 15)
			{
				current_target_positions.center = defaultDownSide3TargetPos;
				current_target_positions.wall1 = defaultDownSide3TargetPos;
				current_target_positions.wall2 = defaultDownSide3TargetPos;
			}
			else
			{
				current_target_positions.center = defaultDownSide3Target1Pos;
				current_target_positions.wall1 = defaultDownSide3Target1Pos;
				current_target_positions.wall2 = defaultDownSide3Target1Pos;
			}
		}

		/// <summary>
		/// From 10 slabs it targets the half waypoint until it is reached, then the full one. Below
		/// 10 slabs it writes nothing, so points left by an earlier call, possibly from a previous
		/// life, stay in place.
		/// </summary>
		private void FindTargetPositionsForDown()
		{
			if (!(SceneEnv.lstslabs.Count < 10))
			{
				if (downZombieReachedHalfTargetPos)
				{
					current_target_positions.center = defaultDownTargetPos;
					current_target_positions.wall1 = defaultDownTargetPos;
					current_target_positions.wall2 = defaultDownTargetPos;
				}
				else
				{
					current_target_positions.center = defaultDownHalfTargetPos;
					current_target_positions.wall1 = defaultDownHalfTargetPos;
					current_target_positions.wall2 = defaultDownHalfTargetPos;
				}
			}
		}

		/// <summary>
		/// True when any shield's bounding box overlaps this enemy's; side-bridge walkers stop
		/// moving while this holds.
		/// </summary>
		public bool CheckShieldsCollision()
		{
			for (int i = 0; i < SceneEnv.lstShields.Count; i++)
			{
				if (SceneEnv.lstShields[i].body.BoundingBox.Intersects(body.BoundingBox))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Shows a "100" popup at a fixed screen position; scorePlusAdded true marks it as a reward
		/// rather than the "Help" text.
		/// </summary>
		public void UpdateScoreString()
		{
			SceneEnv.showScore = true;
			SceneEnv.scoreString = "100";
			SceneEnv.scorePosition = new Vector2(1000f, 480f);
			SceneEnv.scorePlusAdded = true;
		}

		/// <summary>
		/// State machine for enemies on the ground. Walk steps toward target.targetPos and, on
		/// arrival, decides between re-targeting and Attack. Attack drains the avatar when it is
		/// within 1 unit, or the recorded slab when the enemy stands at a wall point. Dead pays out
		/// after 0.75 and hides the enemy; None respawns it from the shared pool. Unlike the other
		/// movers, respawn here also waits until no avatar has died.
		/// </summary>
		public void MoveEnemy()
		{
			switch (state)
			{
			case EnemyState.Walk:
				if (body.animationController.AnimationClip.Name != "Walk") body.PlayAnimation("Walk");
				if (body.AnimationSceneObject.Visibility != ObjectVisibility.None)
				{
					// Arrival uses a 1-unit radius. The three blocks below are separate ifs, not
					// else-ifs, so the first two can set zombieReachedDefaultTargetPos and let the
					// third run in the same call.
					if (Vector3.Distance(body.position, target.targetPos) < 1f)
					{
						// With strong slabs the enemy marks the default waypoint as reached only
						// when it is standing at defaultTargetPos itself, not at some other
						// target.
						if (!zombieReachedDefaultTargetPos && isTargetOnSlabs)
						{
							if (Vector3.Distance(body.position, defaultTargetPos) <= 1f)
							{
								zombieReachedDefaultTargetPos = true;
								FindTargetPositions();
								FindNewTarget();
							}
						}
						// With weak slabs the enemy is going after the avatar: at the avatar it
						// attacks, anywhere else it picks fresh targets around the avatar's
						// current position.
						if (!zombieReachedDefaultTargetPos && !isTargetOnSlabs)
						{
							if (Vector3.Distance(body.position, SceneEnv.Avatar.body.Position) <= 1f)
							{
								zombieReachedDefaultTargetPos = true;
								state = EnemyState.Attack;
							}
							else
							{
								FindTargetPositions();
								FindNewTarget();
							}
						}
						if (zombieReachedDefaultTargetPos)
						{
							if (!isTargetOnSlabs)
							{
								if (Vector3.Distance(body.position, SceneEnv.Avatar.body.Position) <= 1f)
								{
									state = EnemyState.Attack;
								}
								else
								{
									FindTargetPositions();
									FindNewTarget();
								}
							}
							else
							{
								// Next to either wall point it starts damaging the slab; next to
								// the avatar it attacks the avatar; otherwise it re-targets.
								if (Vector3.Distance(body.position, current_target_positions.wall1) <= 1f ||
									Vector3.Distance(body.position, current_target_positions.wall2) <= 1f)
								{
									state = EnemyState.Attack;
								}
								else if (Vector3.Distance(body.position, SceneEnv.Avatar.body.Position) <= 1f)
								{
									state = EnemyState.Attack;
								}
								else
								{
									FindTargetPositions();
									FindNewTarget();
								}
							}
						}
					}
					else
					{
						// The step is along the unit vector to the target; the distance test above
						// keeps it at least 1, so the vector has non-zero length. Facing uses only
						// the yaw from Util.AngleTo.
						if (!enemyGotLocked)
						{
							curPos = body.position;
							dirVec3 = target.targetPos;
							body.position += Vector3.Normalize(dirVec3 - curPos) * speed;
							body.Rotation = new Vector3(0f, Util.AngleTo(dirVec3, curPos).Y, 0f);
						}
						// Targets are refreshed once, when an avatar move that started during this
						// walk ends, because the slab the avatar stands on has changed.
						if (zombieReachedDefaultTargetPos)
						{
							if (SceneEnv.moveAvatar)
							{
								timeForEnemyToFindTargets = true;
							}
							if (timeForEnemyToFindTargets && !SceneEnv.moveAvatar)
							{
								FindTargetPositions();
								FindNewTarget();
								timeForEnemyToFindTargets = false;
							}
						}
					}
				}
				break;
			case EnemyState.Attack:
				if (health > 0f)
				{
					if (body.animationController.AnimationClip.Name != "Attack") body.PlayAnimation("Attack");
					// Caches the slab index on the first Attack call. It is re-read after the
					// last-healthy index changes, for example when this slab drops below 0.
					if (!lastSlabRecorded)
					{
						lastSlabToAttack = ReturnTheSlabWithHealth();
						lastSlabRecorded = true;
					}
					// Setting state to Walk does not end this case; the checks below still run in
					// the same call and can apply damage or change state again.
					if (SceneEnv.moveAvatar)
					{
						moveAvatarTriggeredForEnemy = true;
					}
					if (!SceneEnv.moveAvatar && moveAvatarTriggeredForEnemy)
					{
						FindTargetPositions();
						FindNewTarget();
						state = EnemyState.Walk;
						moveAvatarTriggeredForEnemy = false;
					}
					if (lastSlabToAttack != ReturnTheSlabWithHealth())
					{
						lastSlabRecorded = false;
					}
					// Damage per call is 0.02 on Easy and 0.005 otherwise, so draining 100 takes
					// 5000 or 20000 calls.
					if (Vector3.Distance(body.position, SceneEnv.Avatar.body.Position) <= 1f)
					{
						if (SceneEnv.gameTheme == GameTheme.Easy)
						{
							SceneEnv.avatarHealth -= 0.02f;
						}
						else
						{
							SceneEnv.avatarHealth -= 0.005f;
						}
						// Shows a "Help" popup at the avatar's 3D position; scorePlusAdded false
						// tells it apart from the "100" reward popup.
						SceneEnv.scoreString = "Help";
						SceneEnv.showScore = true;
						SceneEnv.score3DPostion = SceneEnv.Avatar.body.Position;
						SceneEnv.scorePlusAdded = false;
						SceneEnv.IsAvatarUnderAttack = true;
						// The help sound plays only when helpCryTC reports the 3-second interval;
						// Update resets that counter once the attack stops.
						if (helpCryTC.CheckTimeCounter(3f))
						{
							Engine.GameSound.SoundName = "help";
							Engine.GameSound.PlaySound();
						}
						// Once the avatar's health is 0 or below, the enemy goes back to walking
						// with fresh targets.
						if (SceneEnv.avatarHealth <= 0f)
						{
							FindTargetPositions();
							FindNewTarget();
							state = EnemyState.Walk;
						}
					}
					else if ((Vector3.Distance(body.position, current_target_positions.wall1) <= 1f ||
						Vector3.Distance(body.position, current_target_positions.wall2) <= 1f) && isTargetOnSlabs)
					{
						// Standing at a wall point while the slabs are the target: the enemy
						// drains the recorded slab by 0.05 per call, provided that slab's health
						// is still 0 or more.
						SceneEnv.IsAvatarUnderAttack = false;
						if (lastSlabRecorded && lastSlabToAttack >= 0)
						{
							if (SceneEnv.lstslabs[lastSlabToAttack].SlabHealth >= 0f)
							{
								// From 100, this slab reaches 50 after 1000 calls, when the avatar
								// is sent back, and 0 after 2000 calls, when the slab slides.
								SceneEnv.lstslabs[lastSlabToAttack].SlabHealth -= 0.05f;
								if (SceneEnv.lstslabs[lastSlabToAttack].SlabHealth <= 50f)
								{
									// The avatar retreats to the previous slab, or to
									// defaultTargetPos when this is slab 0. At index 30 or more no
									// new target is set, but moveAvatar is still raised. This
									// repeats on every call while health stays at 50 or below.
									SceneEnv.currSlabIndex = lastSlabToAttack;
									SceneEnv.prevSlabIndex = lastSlabToAttack - 1;
									if (SceneEnv.currSlabIndex >= 1)
									{
										if (SceneEnv.currSlabIndex < 30)
										{
											SceneEnv.avatar_TargetPos = SceneEnv.lstslabs[SceneEnv.prevSlabIndex].body.Position;
										}
									}
									else
									{
										SceneEnv.avatar_TargetPos = defaultTargetPos;
									}
									SceneEnv.moveAvatar = true;
								}
								// slideSlab makes sure the slide request is raised only once. The
								// slab stays in the list, but with health below 0
								// ReturnTheSlabWithHealth now skips it, which triggers the
								// re-record above.
								if (SceneEnv.lstslabs[lastSlabToAttack].SlabHealth <= 0f && !SceneEnv.lstslabs[lastSlabToAttack].slideSlab)
								{
									SceneEnv.lstslabs[lastSlabToAttack].slideSlab = true;
									SceneEnv.SlabNumberToBeSlid = lastSlabToAttack;
									SceneEnv.slideTheSlab = true;
								}
								if (!(SceneEnv.lstslabs.Count > 0))
								{
									FindTargetPositions();
									FindNewTarget();
									state = EnemyState.Walk;
								}
							}
						}
						else
						{
							// Without a valid recorded slab (for example -1 when no slab has
							// health) the enemy leaves the attack.
							FindTargetPositions();
							FindNewTarget();
							state = EnemyState.Walk;
						}
					}
					else
					{
						// Neither the avatar nor a wall point is within reach, so the avatar is no
						// longer under attack and the enemy re-targets.
						SceneEnv.IsAvatarUnderAttack = false;
						FindTargetPositions();
						FindNewTarget();
						state = EnemyState.Walk;
					}
				}
				break;
			case EnemyState.Dead:
				// After the 0.75 delay, it pays 100 score and 100 money, shows the popup, and
				// clears routing flags. It then parks the hidden body in the ground spawn area and
				// waits in None.
				if (Chktime.CheckTimeCounter(0.75f))
				{
					if (body.animationController.AnimationClip.Name != "Die Idle1") body.PlayAnimation("Die Down");
					SceneEnv.NoofEnemyshots++;
					SceneEnv.Score += 100;
					Player.MoneyLeft += 100;
					UpdateScoreString();
					ResetAllEnemeyParameters();
					state = EnemyState.None;
					body.position = RandomVarClass.GetRandomVector3(new Vector3(-300f, 1000f, 1300f), new Vector3(300f, 1000f, 1100f));
					body.AnimationSceneObject.Visibility = ObjectVisibility.None;
				}
				break;
			case EnemyState.None:
				// Health is restored on every None call. A respawn takes one enemy from
				// totalEnemiesAlive and must run its steps in this order, because each reads the
				// fields the one before it set.
				if (body.animationController.AnimationClip.Name != "Idle") body.PlayAnimation("Idle");
				health = 100f;
				if (SceneEnv.totalEnemiesAlive > 0 && !SceneEnv.IsAnyAvatarDied)
				{
					SceneEnv.totalEnemiesAlive--;
					SelectRandomBaseForZombies();
					CalculateDefaultHalfFullTargetsForUp();
					CalculateDefaultHalfFullTargetsForDown();
					DecideWhetherToAttackAvatarOne();
					ChooseRightTargetPositions();
					FindNewTarget();
					body.AnimationSceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
					state = EnemyState.Walk;
				}
				break;
			}
			// The world matrix is rebuilt on every call, whatever the state, so position and
			// rotation changes show up this frame.
			UpDateWorld();
		}

		/// <summary>
		/// State machine for the main up bridge. Non-chasers walk to the half waypoint and then to
		/// a slab, where they become Ground enemies so MoveEnemy's slab attack takes over. Chasers
		/// go after AvatarOne and drain its health at 0.005 per call while within 1 unit.
		/// </summary>
		public void MoveUpEnemy()
		{
			switch (state)
			{
			case EnemyState.Walk:
				if (body.AnimationSceneObject.Visibility != ObjectVisibility.None)
				{
					if (body.animationController.AnimationClip.Name != "Walk") body.PlayAnimation("Walk");
					if (Vector3.Distance(body.position, target.targetPos) < 1f)
					{
						// If the enemy arrives somewhere other than the half waypoint before
						// reaching it, nothing changes; it stays in place until the targets
						// change.
						if (!decidedToAttackAvatarOnSlabs)
						{
							if (!upZombieReachedHalfTargetPos)
							{
								if (Vector3.Distance(body.position, defaultUpHalfTargetPos) <= 1f)
								{
									upZombieReachedHalfTargetPos = true;
									FindTargetPositionsForUp();
									FindNewTarget();
								}
							}
							else
							{
								// At the full waypoint the enemy becomes a Ground enemy already
								// past its default waypoint, so from the next call MoveEnemy aims
								// it at the avatar and slab walls.
								baseState = EnemyBaseLocation.Ground;
								zombieReachedDefaultTargetPos = true;
								FindTargetPositions();
								FindNewTarget();
							}
						}
						else
						{
							// This compares the remembered target, not the body, with AvatarOne's
							// live position. If AvatarOne has moved more than 1 unit, the enemy
							// re-targets instead of attacking.
							if (Vector3.Distance(target.targetPos, SceneEnv.AvatarOne.body.Position) <= 1f)
							{
								state = EnemyState.Attack;
							}
							else if (Vector3.Distance(target.targetPos, SceneEnv.avatarOneStartingPostion) <= 1f)
							{
								avatarOnesDefaultPositionReached = true;
								FindTargetPositionsForUp();
								FindNewTarget();
							}
							else
							{
								FindTargetPositionsForUp();
								FindNewTarget();
							}
						}
					}
					else
					{
						// Main-bridge walking checks only enemyGotLocked; unlike the side bridges
						// it ignores shields and holes.
						if (!enemyGotLocked)
						{
							curPos = body.position;
							dirVec3 = target.targetPos;
							body.position += Vector3.Normalize(dirVec3 - curPos) * speed;
							body.Rotation = new Vector3(0f, Util.AngleTo(dirVec3, curPos).Y, 0f);
						}
					}
				}
				break;
			case EnemyState.Attack:
				if (health > 0f)
				{
					if (Vector3.Distance(body.position, SceneEnv.AvatarOne.body.Position) <= 1f)
					{
						SceneEnv.avatarOneHealth -= 0.005f;
						SceneEnv.scoreString = "Help";
						SceneEnv.showScore = true;
						SceneEnv.score3DPostion = SceneEnv.AvatarOne.body.Position;
						SceneEnv.scorePlusAdded = false;
						SceneEnv.IsAvatarOneUnderAttack = true;
						// The help sound for AvatarOne is throttled on a 4-second interval of the
						// same helpCryTC counter.
						if (helpCryTC.CheckTimeCounter(4f))
						{
							Engine.GameSound.SoundName = "help";
							Engine.GameSound.PlaySound();
						}
						if (SceneEnv.avatarOneHealth <= 0f)
						{
							decidedToAttackAvatarOnSlabs = false;
							FindTargetPositionsForUp();
							FindNewTarget();
							state = EnemyState.Walk;
						}
					}
					else
					{
						// AvatarOne is out of reach, so its under-attack flag is cleared and the
						// enemy re-targets.
						FindTargetPositionsForUp();
						FindNewTarget();
						SceneEnv.IsAvatarOneUnderAttack = false;
						state = EnemyState.Walk;
					}
				}
				break;
			case EnemyState.Dead:
				if (Chktime.CheckTimeCounter(0.75f))
				{
					if (body.animationController.AnimationClip.Name != "Die Idle1") body.PlayAnimation("Die Down");
					SceneEnv.NoofEnemyshots++;
					SceneEnv.Score += 100;
					Player.MoneyLeft += 100;
					UpdateScoreString();
					ResetAllEnemeyParameters();
					state = EnemyState.None;
					body.position = RandomVarClass.GetRandomVector3(new Vector3(-300f, 1000f, 1300f), new Vector3(300f, 1000f, 1100f));
					body.AnimationSceneObject.Visibility = ObjectVisibility.None;
				}
				break;
			case EnemyState.None:
				if (body.animationController.AnimationClip.Name != "Idle") body.PlayAnimation("Idle");
				health = 100f;
				if (SceneEnv.totalEnemiesAlive > 0)
				{
					SceneEnv.totalEnemiesAlive--;
					// Rolls the last-or-second-to-last slab choice before the waypoints are
					// computed, so the up route uses the fresh value.
					randomDefaultHalfFullUpNum = RandomVarClass.GetRandomInt(0, 2);
					SelectRandomBaseForZombies();
					CalculateDefaultHalfFullTargetsForUp();
					CalculateDefaultHalfFullTargetsForDown();
					DecideWhetherToAttackAvatarOne();
					ChooseRightTargetPositions();
					FindNewTarget();
					body.AnimationSceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
					state = EnemyState.Walk;
				}
				break;
			}
			UpDateWorld();
		}

		/// <summary>
		/// State machine for up side bridge 1. Walking stops while the enemy is in a hole or
		/// touching a shield. Arriving at the side target hands the enemy to the main up bridge
		/// with its route reset. A hole overlap at any time makes the enemy sink and die.
		/// </summary>
		public void MoveUpSide1Enemy()
		{
			switch (state)
			{
			case EnemyState.Walk:
				if (body.AnimationSceneObject.Visibility != ObjectVisibility.None)
				{
					if (body.animationController.AnimationClip.Name != "Walk") body.PlayAnimation("Walk");
					if (Vector3.Distance(body.position, target.targetPos) < 1f)
					{
						// Both up-route flags are cleared and the waypoints recomputed before
						// ChooseRightTargetPositions, which reads them for the UpBridge branch.
						baseState = EnemyBaseLocation.UpBridge;
						upZombieReachedHalfTargetPos = false;
						upZombieReachedDefaultTargetPos = false;
						CalculateDefaultHalfFullTargetsForUp();
						ChooseRightTargetPositions();
						FindNewTarget();
					}
					else
					{
						if (!collidedWithHoleTex && !CheckShieldsCollision())
						{
							curPos = body.position;
							dirVec3 = target.targetPos;
							body.position += Vector3.Normalize(dirVec3 - curPos) * speed;
							body.Rotation = new Vector3(0f, Util.AngleTo(dirVec3, curPos).Y, 0f);
						}
					}
				}
				// The hole check runs outside the visibility test, so it is checked on every Walk
				// call.
				if (!collidedWithHoleTex && CheckCollwidHoleTexNenemies(this))
				{
					collidedWithHoleTex = true;
					if (body.animationController.AnimationClip.Name != "Idle") body.PlayAnimation("Idle");
				}
				if (collidedWithHoleTex)
				{
					// Sinking 0.1 per call from ground height 1000 reaches 970 after 300 calls,
					// then the enemy turns Dead with a scream.
					body.position -= new Vector3(0f, 0.1f, 0f);
					if (body.position.Y <= 970f)
					{
						state = EnemyState.Dead;
						collidedWithHoleTex = false;
						Engine.GameSound.SoundName = "Scream";
						Engine.GameSound.PlaySound();
						if (body.animationController.AnimationClip.Name != "Die Down") body.PlayAnimation("Die Down");
					}
				}
				break;
			case EnemyState.Attack:
				if (health > 0f)
				{
					if (body.animationController.AnimationClip.Name != "Attack") body.PlayAnimation("Attack");
					// Side-bridge attacks drain the main avatar by only 0.0005 per call.
					if (Vector3.Distance(body.position, SceneEnv.Avatar.body.Position) <= 1f)
					{
						SceneEnv.avatarHealth -= 0.0005f;
						if (SceneEnv.avatarHealth <= 0f)
						{
							FindTargetPositionsForUpSide1();
							FindNewTarget();
							state = EnemyState.Walk;
						}
					}
					else if (SceneEnv.lstslabs.Count > 0)
					{
						// Standing at its target, the enemy drains the last slab by 0.01 per call:
						// from 100, 5000 calls to reach 50 and 10000 to reach 0.
						if (Vector3.Distance(body.position, target.targetPos) <= 1f)
						{
							SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].SlabHealth -= 0.01f;
							if (SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].SlabHealth <= 50f)
							{
								SceneEnv.currSlabIndex = SceneEnv.lstslabs.Count - 1;
								SceneEnv.prevSlabIndex = SceneEnv.lstslabs.Count - 2;
								if (SceneEnv.currSlabIndex >= 1)
								{
									if (SceneEnv.currSlabIndex < 30)
									{
										SceneEnv.avatar_TargetPos = SceneEnv.lstslabs[SceneEnv.prevSlabIndex].body.Position;
									}
									else
									{
										// From slab index 30 this mover alone sends the avatar to
										// the fixed point (0,1000,-475) instead of a slab.
										SceneEnv.avatar_TargetPos = new Vector3(0f, 1000f, -475f);
									}
								}
								else
								{
									SceneEnv.avatar_TargetPos = defaultTargetPos;
								}
								SceneEnv.moveAvatar = true;
							}
							// A slab at 0 or below is hidden together with its glass and removed
							// from the list; the empty-list test that follows sees the shortened
							// list.
							if (SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].SlabHealth <= 0f)
							{
								SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].sceneObject.Visibility = ObjectVisibility.None;
								SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].glassObj.sceneObject.Visibility = ObjectVisibility.None;
								SceneEnv.lstslabs.RemoveAt(SceneEnv.lstslabs.Count - 1);
								FindTargetPositionsForUpSide1();
								FindNewTarget();
								state = EnemyState.Walk;
							}
							if (!(SceneEnv.lstslabs.Count > 0))
							{
								FindTargetPositionsForUpSide1();
								FindNewTarget();
								state = EnemyState.Walk;
							}
						}
					}
					if (!collidedWithHoleTex && CheckCollwidHoleTexNenemies(this))
					{
						collidedWithHoleTex = true;
						if (body.animationController.AnimationClip.Name != "Idle") body.PlayAnimation("Idle");
					}
					if (collidedWithHoleTex)
					{
						body.position -= new Vector3(0f, 0.1f, 0f);
						if (body.position.Y <= 970f)
						{
							state = EnemyState.Dead;
							collidedWithHoleTex = false;
							Engine.GameSound.SoundName = "Scream";
							Engine.GameSound.PlaySound();
							if (body.animationController.AnimationClip.Name != "Die Down") body.PlayAnimation("Die Down");
						}
					}
				}
				break;
			case EnemyState.Dead:
				if (Chktime.CheckTimeCounter(0.75f))
				{
					if (body.animationController.AnimationClip.Name != "Die Idle1") body.PlayAnimation("Die Down");
					SceneEnv.NoofEnemyshots++;
					SceneEnv.Score += 100;
					Player.MoneyLeft += 100;
					UpdateScoreString();
					ResetAllEnemeyParameters();
					state = EnemyState.None;
					body.position = RandomVarClass.GetRandomVector3(new Vector3(-300f, 1000f, 1300f), new Vector3(300f, 1000f, 1100f));
					body.AnimationSceneObject.Visibility = ObjectVisibility.None;
				}
				break;
			case EnemyState.None:
				if (body.animationController.AnimationClip.Name != "Idle") body.PlayAnimation("Idle");
				health = 100f;
				if (SceneEnv.totalEnemiesAlive > 0)
				{
					SceneEnv.totalEnemiesAlive--;
					SelectRandomBaseForZombies();
					CalculateDefaultHalfFullTargetsForUp();
					CalculateDefaultHalfFullTargetsForDown();
					DecideWhetherToAttackAvatarOne();
					ChooseRightTargetPositions();
					FindNewTarget();
					body.AnimationSceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
					state = EnemyState.Walk;
				}
				break;
			}
			UpDateWorld();
		}

		/// <summary>
		/// Same flow as MoveUpSide1Enemy for up side bridge 2, with FindTargetPositionsForUpSide2
		/// as the re-target, and without the fixed avatar point at index 30.
		/// </summary>
		public void MoveUpSide2Enemy()
		{
			switch (state)
			{
			case EnemyState.Walk:
				if (body.AnimationSceneObject.Visibility != ObjectVisibility.None)
				{
					if (body.animationController.AnimationClip.Name != "Walk") body.PlayAnimation("Walk");
					if (Vector3.Distance(body.position, target.targetPos) < 1f)
					{
						baseState = EnemyBaseLocation.UpBridge;
						upZombieReachedHalfTargetPos = false;
						upZombieReachedDefaultTargetPos = false;
						CalculateDefaultHalfFullTargetsForUp();
						ChooseRightTargetPositions();
						FindNewTarget();
					}
					else
					{
						if (!collidedWithHoleTex && !CheckShieldsCollision())
						{
							curPos = body.position;
							dirVec3 = target.targetPos;
							body.position += Vector3.Normalize(dirVec3 - curPos) * speed;
							body.Rotation = new Vector3(0f, Util.AngleTo(dirVec3, curPos).Y, 0f);
						}
					}
				}
				if (!collidedWithHoleTex && CheckCollwidHoleTexNenemies(this))
				{
					collidedWithHoleTex = true;
					if (body.animationController.AnimationClip.Name != "Idle") body.PlayAnimation("Idle");
				}
				if (collidedWithHoleTex)
				{
					body.position -= new Vector3(0f, 0.1f, 0f);
					if (body.position.Y <= 970f)
					{
						state = EnemyState.Dead;
						collidedWithHoleTex = false;
						Engine.GameSound.SoundName = "Scream";
						Engine.GameSound.PlaySound();
						if (body.animationController.AnimationClip.Name != "Die Down") body.PlayAnimation("Die Down");
					}
				}
				break;
			case EnemyState.Attack:
				if (health > 0f)
				{
					if (body.animationController.AnimationClip.Name != "Attack") body.PlayAnimation("Attack");
					if (Vector3.Distance(body.position, SceneEnv.Avatar.body.Position) <= 1f)
					{
						SceneEnv.avatarHealth -= 0.0005f;
						if (SceneEnv.avatarHealth <= 0f)
						{
							FindTargetPositionsForUpSide2();
							FindNewTarget();
							state = EnemyState.Walk;
						}
					}
					else if (SceneEnv.lstslabs.Count > 0)
					{
						if (Vector3.Distance(body.position, target.targetPos) <= 1f)
						{
							SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].SlabHealth -= 0.01f;
							if (SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].SlabHealth <= 50f)
							{
								SceneEnv.currSlabIndex = SceneEnv.lstslabs.Count - 1;
								SceneEnv.prevSlabIndex = SceneEnv.lstslabs.Count - 2;
								if (SceneEnv.currSlabIndex >= 1)
								{
									if (SceneEnv.currSlabIndex < 30)
									{
										SceneEnv.avatar_TargetPos = SceneEnv.lstslabs[SceneEnv.prevSlabIndex].body.Position;
									}
								}
								else
								{
									SceneEnv.avatar_TargetPos = defaultTargetPos;
								}
								SceneEnv.moveAvatar = true;
							}
							if (SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].SlabHealth <= 0f)
							{
								SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].sceneObject.Visibility = ObjectVisibility.None;
								SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].glassObj.sceneObject.Visibility = ObjectVisibility.None;
								SceneEnv.lstslabs.RemoveAt(SceneEnv.lstslabs.Count - 1);
								FindTargetPositionsForUpSide2();
								FindNewTarget();
								state = EnemyState.Walk;
							}
							if (!(SceneEnv.lstslabs.Count > 0))
							{
								FindTargetPositionsForUpSide2();
								FindNewTarget();
								state = EnemyState.Walk;
							}
						}
					}
					if (!collidedWithHoleTex && CheckCollwidHoleTexNenemies(this))
					{
						collidedWithHoleTex = true;
						if (body.animationController.AnimationClip.Name != "Idle") body.PlayAnimation("Idle");
					}
					if (collidedWithHoleTex)
					{
						body.position -= new Vector3(0f, 0.1f, 0f);
						if (body.position.Y <= 970f)
						{
							state = EnemyState.Dead;
							collidedWithHoleTex = false;
							Engine.GameSound.SoundName = "Scream";
							Engine.GameSound.PlaySound();
							if (body.animationController.AnimationClip.Name != "Die Down") body.PlayAnimation("Die Down");
						}
					}
				}
				break;
			case EnemyState.Dead:
				if (Chktime.CheckTimeCounter(0.75f))
				{
					if (body.animationController.AnimationClip.Name != "Die Idle1") body.PlayAnimation("Die Down");
					SceneEnv.NoofEnemyshots++;
					SceneEnv.Score += 100;
					Player.MoneyLeft += 100;
					UpdateScoreString();
					ResetAllEnemeyParameters();
					state = EnemyState.None;
					body.position = RandomVarClass.GetRandomVector3(new Vector3(-300f, 1000f, 1300f), new Vector3(300f, 1000f, 1100f));
					body.AnimationSceneObject.Visibility = ObjectVisibility.None;
				}
				break;
			case EnemyState.None:
				if (body.animationController.AnimationClip.Name != "Idle") body.PlayAnimation("Idle");
				health = 100f;
				if (SceneEnv.totalEnemiesAlive > 0)
				{
					SceneEnv.totalEnemiesAlive--;
					SelectRandomBaseForZombies();
					CalculateDefaultHalfFullTargetsForUp();
					CalculateDefaultHalfFullTargetsForDown();
					DecideWhetherToAttackAvatarOne();
					ChooseRightTargetPositions();
					FindNewTarget();
					body.AnimationSceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
					state = EnemyState.Walk;
				}
				break;
			}
			UpDateWorld();
		}

		/// <summary>
		/// Up side bridge 3 mover. It works like the other up side bridges, except that arriving
		/// with 13 or more slabs sends the enemy straight to Ground.
		/// </summary>
		public void MoveUpSide3Enemy()
		{
			switch (state)
			{
			case EnemyState.Walk:
				if (body.AnimationSceneObject.Visibility != ObjectVisibility.None)
				{
					if (body.animationController.AnimationClip.Name != "Walk") body.PlayAnimation("Walk");
					if (Vector3.Distance(body.position, target.targetPos) < 1f)
					{
						if (SceneEnv.lstslabs.Count < 13)
						{
							upZombieReachedHalfTargetPos = false;
							upZombieReachedDefaultTargetPos = false;
							baseState = EnemyBaseLocation.UpBridge;
							CalculateDefaultHalfFullTargetsForUp();
							ChooseRightTargetPositions();
							FindNewTarget();
						}
						else
						{
							// With 13 or more slabs, every up-route flag is set and the enemy
							// becomes a Ground enemy past its default waypoint, attacking slabs
							// directly.
							upZombieReachedHalfTargetPos = true;
							upZombieReachedDefaultTargetPos = true;
							comingFromUpBridge1After12slabs = true;
							zombieReachedDefaultTargetPos = true;
							baseState = EnemyBaseLocation.Ground;
							FindTargetPositions();
							FindNewTarget();
						}
					}
					else
					{
						if (!collidedWithHoleTex && !CheckShieldsCollision())
						{
							curPos = body.position;
							dirVec3 = target.targetPos;
							body.position += Vector3.Normalize(dirVec3 - curPos) * speed;
							body.Rotation = new Vector3(0f, Util.AngleTo(dirVec3, curPos).Y, 0f);
						}
					}
				}
				if (!collidedWithHoleTex && CheckCollwidHoleTexNenemies(this))
				{
					collidedWithHoleTex = true;
					if (body.animationController.AnimationClip.Name != "Idle") body.PlayAnimation("Idle");
				}
				if (collidedWithHoleTex)
				{
					body.position -= new Vector3(0f, 0.1f, 0f);
					if (body.position.Y <= 970f)
					{
						state = EnemyState.Dead;
						collidedWithHoleTex = false;
						Engine.GameSound.SoundName = "Scream";
						Engine.GameSound.PlaySound();
						if (body.animationController.AnimationClip.Name != "Die Down") body.PlayAnimation("Die Down");
					}
				}
				break;
			case EnemyState.Attack:
				if (health > 0f)
				{
					if (body.animationController.AnimationClip.Name != "Attack") body.PlayAnimation("Attack");
					if (Vector3.Distance(body.position, SceneEnv.Avatar.body.Position) <= 1f)
					{
						SceneEnv.avatarHealth -= 0.0005f;
						if (SceneEnv.avatarHealth <= 0f)
						{
							FindTargetPositionsForUpSide3();
							FindNewTarget();
							state = EnemyState.Walk;
						}
					}
					else if (SceneEnv.lstslabs.Count > 0)
					{
						if (Vector3.Distance(body.position, target.targetPos) <= 1f)
						{
							SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].SlabHealth -= 0.01f;
							if (SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].SlabHealth <= 50f)
							{
								SceneEnv.currSlabIndex = SceneEnv.lstslabs.Count - 1;
								SceneEnv.prevSlabIndex = SceneEnv.lstslabs.Count - 2;
								if (SceneEnv.currSlabIndex >= 1)
								{
									if (SceneEnv.currSlabIndex < 30)
									{
										SceneEnv.avatar_TargetPos = SceneEnv.lstslabs[SceneEnv.prevSlabIndex].body.Position;
									}
								}
								else
								{
									SceneEnv.avatar_TargetPos = defaultTargetPos;
								}
								SceneEnv.moveAvatar = true;
							}
							if (SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].SlabHealth <= 0f)
							{
								SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].sceneObject.Visibility = ObjectVisibility.None;
								SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].glassObj.sceneObject.Visibility = ObjectVisibility.None;
								SceneEnv.lstslabs.RemoveAt(SceneEnv.lstslabs.Count - 1);
								FindTargetPositionsForUpSide3();
								FindNewTarget();
								state = EnemyState.Walk;
							}
							if (!(SceneEnv.lstslabs.Count > 0))
							{
								FindTargetPositionsForUpSide3();
								FindNewTarget();
								state = EnemyState.Walk;
							}
						}
					}
					if (!collidedWithHoleTex && CheckCollwidHoleTexNenemies(this))
					{
						collidedWithHoleTex = true;
						if (body.animationController.AnimationClip.Name != "Idle") body.PlayAnimation("Idle");
					}
					if (collidedWithHoleTex)
					{
						body.position -= new Vector3(0f, 0.1f, 0f);
						if (body.position.Y <= 970f)
						{
							state = EnemyState.Dead;
							collidedWithHoleTex = false;
							Engine.GameSound.SoundName = "Scream";
							Engine.GameSound.PlaySound();
							if (body.animationController.AnimationClip.Name != "Die Down") body.PlayAnimation("Die Down");
						}
					}
				}
				break;
			case EnemyState.Dead:
				if (Chktime.CheckTimeCounter(0.75f))
				{
					if (body.animationController.AnimationClip.Name != "Die Idle1") body.PlayAnimation("Die Down");
					SceneEnv.NoofEnemyshots++;
					SceneEnv.Score += 100;
					Player.MoneyLeft += 100;
					UpdateScoreString();
					ResetAllEnemeyParameters();
					state = EnemyState.None;
					body.position = RandomVarClass.GetRandomVector3(new Vector3(-300f, 1000f, 1300f), new Vector3(300f, 1000f, 1100f));
					body.AnimationSceneObject.Visibility = ObjectVisibility.None;
				}
				break;
			case EnemyState.None:
				if (body.animationController.AnimationClip.Name != "Idle") body.PlayAnimation("Idle");
				health = 100f;
				if (SceneEnv.totalEnemiesAlive > 0)
				{
					SceneEnv.totalEnemiesAlive--;
					SelectRandomBaseForZombies();
					CalculateDefaultHalfFullTargetsForUp();
					CalculateDefaultHalfFullTargetsForDown();
					DecideWhetherToAttackAvatarOne();
					ChooseRightTargetPositions();
					FindNewTarget();
					body.AnimationSceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
					state = EnemyState.Walk;
				}
				break;
			}
			UpDateWorld();
		}

		/// <summary>
		/// Main down-bridge mover. The enemy walks to the half waypoint, recomputes the route there
		/// because the slab count may have changed, then walks to the full waypoint. At the full
		/// waypoint it either becomes a Ground enemy or locks in place, depending on
		/// downZombieTakenDeadPosition.
		/// </summary>
		public void MoveDownEnemy()
		{
			switch (state)
			{
			case EnemyState.Walk:
				if (body.animationController.AnimationClip.Name != "Walk") body.PlayAnimation("Walk");
				if (body.AnimationSceneObject.Visibility != ObjectVisibility.None)
				{
					if (Vector3.Distance(body.position, target.targetPos) < 1f)
					{
						if (!downZombieReachedHalfTargetPos)
						{
							if (Vector3.Distance(body.position, defaultDownHalfTargetPos) <= 1f)
							{
								downZombieReachedHalfTargetPos = true;
								// Recomputing here picks up slabs added or lost while the enemy
								// walked the first half.
								CalculateDefaultHalfFullTargetsForDown();
								FindTargetPositionsForDown();
								FindNewTarget();
							}
						}
						else if (!downZombieReachedDefaultTargetPos)
						{
							if (Vector3.Distance(body.position, defaultDownTargetPos) <= 1f)
							{
								downZombieReachedDefaultTargetPos = true;
								if (!downZombieTakenDeadPosition)
								{
									baseState = EnemyBaseLocation.Ground;
									zombieReachedDefaultTargetPos = true;
									FindTargetPositions();
									FindNewTarget();
								}
								else
								{
									// A locked down-bridge enemy stops moving; only
									// ResetAllEnemeyParameters clears the lock.
									downZombieGotLocked = true;
								}
							}
						}
					}
					else
					{
						if (!downZombieGotLocked)
						{
							curPos = body.position;
							dirVec3 = target.targetPos;
							body.position += Vector3.Normalize(dirVec3 - curPos) * speed;
							body.Rotation = new Vector3(0f, Util.AngleTo(dirVec3, curPos).Y, 0f);
						}
					}
				}
				break;
			case EnemyState.Attack:
				if (health > 0f)
				{
					if (body.animationController.AnimationClip.Name != "Attack") body.PlayAnimation("Attack");
					if (Vector3.Distance(body.position, SceneEnv.Avatar.body.Position) <= 1f)
					{
						SceneEnv.avatarHealth -= 0.0005f;
						if (SceneEnv.avatarHealth <= 0f)
						{
							FindTargetPositionsForDown();
							FindNewTarget();
							state = EnemyState.Walk;
						}
					}
					else if (SceneEnv.lstslabs.Count > 0)
					{
						if (Vector3.Distance(body.position, target.targetPos) <= 1f)
						{
							SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].SlabHealth -= 0.01f;
							if (SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].SlabHealth <= 50f)
							{
								SceneEnv.currSlabIndex = SceneEnv.lstslabs.Count - 1;
								SceneEnv.prevSlabIndex = SceneEnv.lstslabs.Count - 2;
								if (SceneEnv.currSlabIndex >= 1)
								{
									if (SceneEnv.currSlabIndex < 30)
									{
										SceneEnv.avatar_TargetPos = SceneEnv.lstslabs[SceneEnv.prevSlabIndex].body.Position;
									}
								}
								else
								{
									SceneEnv.avatar_TargetPos = defaultTargetPos;
								}
								SceneEnv.moveAvatar = true;
							}
							if (SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].SlabHealth <= 0f)
							{
								SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].sceneObject.Visibility = ObjectVisibility.None;
								SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].glassObj.sceneObject.Visibility = ObjectVisibility.None;
								SceneEnv.lstslabs.RemoveAt(SceneEnv.lstslabs.Count - 1);
								FindTargetPositionsForDown();
								FindNewTarget();
								state = EnemyState.Walk;
							}
							if (!(SceneEnv.lstslabs.Count > 0))
							{
								FindTargetPositionsForDown();
								FindNewTarget();
								state = EnemyState.Walk;
							}
						}
					}
				}
				break;
			case EnemyState.Dead:
				if (Chktime.CheckTimeCounter(0.75f))
				{
					if (body.animationController.AnimationClip.Name != "Die Idle1") body.PlayAnimation("Die Down");
					SceneEnv.NoofEnemyshots++;
					SceneEnv.Score += 100;
					Player.MoneyLeft += 100;
					UpdateScoreString();
					ResetAllEnemeyParameters();
					state = EnemyState.None;
					body.position = RandomVarClass.GetRandomVector3(new Vector3(-300f, 1000f, 1300f), new Vector3(300f, 1000f, 1100f));
					body.AnimationSceneObject.Visibility = ObjectVisibility.None;
				}
				break;
			case EnemyState.None:
				if (body.animationController.AnimationClip.Name != "Idle") body.PlayAnimation("Idle");
				health = 100f;
				if (SceneEnv.totalEnemiesAlive > 0)
				{
					SceneEnv.totalEnemiesAlive--;
					// Rolls the down-route slab choice before computing waypoints. Unlike the
					// other movers, this respawn skips DecideWhetherToAttackAvatarOne.
					randomDefaultHalfFullDownNum = RandomVarClass.GetRandomInt(0, 2);
					SelectRandomBaseForZombies();
					CalculateDefaultHalfFullTargetsForUp();
					CalculateDefaultHalfFullTargetsForDown();
					ChooseRightTargetPositions();
					FindNewTarget();
					body.AnimationSceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
					state = EnemyState.Walk;
				}
				break;
			}
			UpDateWorld();
		}

		/// <summary>
		/// Down side bridge 1 mover. Its Walk case checks neither shields nor holes, but its Attack
		/// case sinks the enemy on hole contact. Reaching the side target hands the enemy to the
		/// main down bridge with its route reset.
		/// </summary>
		public void MoveDownSide1Enemy()
		{
			switch (state)
			{
			case EnemyState.Walk:
				if (body.animationController.AnimationClip.Name != "Walk") body.PlayAnimation("Walk");
				if (body.AnimationSceneObject.Visibility != ObjectVisibility.None)
				{
					if (Vector3.Distance(body.position, target.targetPos) < 1f)
					{
						baseState = EnemyBaseLocation.DownBridge;
						downZombieReachedDefaultTargetPos = false;
						downZombieReachedHalfTargetPos = false;
						CalculateDefaultHalfFullTargetsForDown();
						ChooseRightTargetPositions();
						FindNewTarget();
					}
					else
					{
						curPos = body.position;
						dirVec3 = target.targetPos;
						body.position += Vector3.Normalize(dirVec3 - curPos) * speed;
						body.Rotation = new Vector3(0f, Util.AngleTo(dirVec3, curPos).Y, 0f);
					}
				}
				break;
			case EnemyState.Attack:
				if (health > 0f)
				{
					if (body.animationController.AnimationClip.Name != "Attack") body.PlayAnimation("Attack");
					if (Vector3.Distance(body.position, SceneEnv.Avatar.body.Position) <= 1f)
					{
						SceneEnv.avatarHealth -= 0.0005f;
						if (SceneEnv.avatarHealth <= 0f)
						{
							FindTargetPositionsForDownSide1();
							FindNewTarget();
							state = EnemyState.Walk;
						}
					}
					else if (SceneEnv.lstslabs.Count > 0)
					{
						if (Vector3.Distance(body.position, target.targetPos) <= 1f)
						{
							SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].SlabHealth -= 0.01f;
							if (SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].SlabHealth <= 50f)
							{
								SceneEnv.currSlabIndex = SceneEnv.lstslabs.Count - 1;
								SceneEnv.prevSlabIndex = SceneEnv.lstslabs.Count - 2;
								if (SceneEnv.currSlabIndex >= 1)
								{
									if (SceneEnv.currSlabIndex < 30)
									{
										SceneEnv.avatar_TargetPos = SceneEnv.lstslabs[SceneEnv.prevSlabIndex].body.Position;
									}
								}
								else
								{
									SceneEnv.avatar_TargetPos = defaultTargetPos;
								}
								SceneEnv.moveAvatar = true;
							}
							if (SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].SlabHealth <= 0f)
							{
								SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].sceneObject.Visibility = ObjectVisibility.None;
								SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].glassObj.sceneObject.Visibility = ObjectVisibility.None;
								SceneEnv.lstslabs.RemoveAt(SceneEnv.lstslabs.Count - 1);
								FindTargetPositionsForDownSide1();
								FindNewTarget();
								state = EnemyState.Walk;
							}
							if (!(SceneEnv.lstslabs.Count > 0))
							{
								FindTargetPositionsForDownSide1();
								FindNewTarget();
								state = EnemyState.Walk;
							}
						}
					}
					if (!collidedWithHoleTex && CheckCollwidHoleTexNenemies(this))
					{
						collidedWithHoleTex = true;
						if (body.animationController.AnimationClip.Name != "Idle") body.PlayAnimation("Idle");
					}
					if (collidedWithHoleTex)
					{
						body.position -= new Vector3(0f, 0.1f, 0f);
						if (body.position.Y <= 970f)
						{
							state = EnemyState.Dead;
							collidedWithHoleTex = false;
							Engine.GameSound.SoundName = "Scream";
							Engine.GameSound.PlaySound();
							if (body.animationController.AnimationClip.Name != "Die Down") body.PlayAnimation("Die Down");
						}
					}
				}
				break;
			case EnemyState.Dead:
				if (Chktime.CheckTimeCounter(0.75f))
				{
					if (body.animationController.AnimationClip.Name != "Die Idle1") body.PlayAnimation("Die Down");
					SceneEnv.NoofEnemyshots++;
					SceneEnv.Score += 100;
					Player.MoneyLeft += 100;
					UpdateScoreString();
					ResetAllEnemeyParameters();
					state = EnemyState.None;
					body.position = RandomVarClass.GetRandomVector3(new Vector3(-300f, 1000f, 1300f), new Vector3(300f, 1000f, 1100f));
					body.AnimationSceneObject.Visibility = ObjectVisibility.None;
				}
				break;
			case EnemyState.None:
				if (body.animationController.AnimationClip.Name != "Idle") body.PlayAnimation("Idle");
				health = 100f;
				if (SceneEnv.totalEnemiesAlive > 0)
				{
					SceneEnv.totalEnemiesAlive--;
					SelectRandomBaseForZombies();
					CalculateDefaultHalfFullTargetsForUp();
					CalculateDefaultHalfFullTargetsForDown();
					DecideWhetherToAttackAvatarOne();
					ChooseRightTargetPositions();
					FindNewTarget();
					body.AnimationSceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
					state = EnemyState.Walk;
				}
				break;
			}
			UpDateWorld();
		}

		/// <summary>
		/// Down side bridge 2 mover. A non-chaser joins the main down bridge on arrival. A chaser
		/// follows AvatarTwo and drains it within 1 unit. Once AvatarTwo's health is gone, the
		/// chaser walks back to AvatarTwo's start point and then rolls its decision again.
		/// </summary>
		public void MoveDownSide2Enemy()
		{
			switch (state)
			{
			case EnemyState.Walk:
				if (body.animationController.AnimationClip.Name != "Walk") body.PlayAnimation("Walk");
				if (body.AnimationSceneObject.Visibility != ObjectVisibility.None)
				{
					if (Vector3.Distance(body.position, target.targetPos) < 1f)
					{
						if (!decidedToAttackAvatarTwoOnSlabs)
						{
							baseState = EnemyBaseLocation.DownBridge;
							downZombieReachedHalfTargetPos = false;
							downZombieReachedDefaultTargetPos = false;
							CalculateDefaultHalfFullTargetsForDown();
							ChooseRightTargetPositions();
							FindNewTarget();
						}
						else
						{
							// The first arrival after AvatarTwo runs out of health starts the walk
							// back. The next arrival, at the start point, drops the chase, and
							// FindTargetPositionsForDownSide2 decides again from the difficulty.
							if (SceneEnv.avatarTwoHealth <= 0f)
							{
								if (!retracingFromAvatarTwoBack)
								{
									retracingFromAvatarTwoBack = true;
									FindNewTargetForAvatarRetracingBackofDownSide2();
									FindNewTarget();
								}
								else
								{
									decidedToAttackAvatarTwoOnSlabs = false;
									FindTargetPositionsForDownSide2();
									FindNewTarget();
								}
							}
							else
							{
								// Within 1 unit of AvatarTwo the enemy attacks; otherwise it
								// re-aims at AvatarTwo's current position and keeps walking.
								if (Vector3.Distance(body.position, SceneEnv.AvatarTwo.body.Position) <= 1f)
								{
									state = EnemyState.Attack;
								}
								else
								{
									FindNewTargetForAvatarChasingOfDownSide2();
									FindNewTarget();
									state = EnemyState.Walk;
								}
							}
						}
					}
					else
					{
						if (!enemyGotLocked)
						{
							curPos = body.position;
							dirVec3 = target.targetPos;
							body.position += Vector3.Normalize(dirVec3 - curPos) * speed;
							body.Rotation = new Vector3(0f, Util.AngleTo(dirVec3, curPos).Y, 0f);
						}
					}
				}
				break;
			case EnemyState.Attack:
				if (health > 0f)
				{
					if (body.animationController.AnimationClip.Name != "Attack") body.PlayAnimation("Attack");
					if (Vector3.Distance(body.position, SceneEnv.AvatarTwo.body.Position) <= 1f)
					{
						// AvatarTwo loses 0.005 per call, and the help sound uses the 4-second
						// interval.
						SceneEnv.avatarTwoHealth -= 0.005f;
						SceneEnv.scoreString = "Help";
						SceneEnv.showScore = true;
						SceneEnv.score3DPostion = SceneEnv.AvatarTwo.body.Position;
						SceneEnv.scorePlusAdded = false;
						if (helpCryTC.CheckTimeCounter(4f))
						{
							Engine.GameSound.SoundName = "help";
							Engine.GameSound.PlaySound();
						}
						SceneEnv.IsAvatarTwoUnderAttack = true;
						// When AvatarTwo's health is gone, the enemy turns back toward AvatarTwo's
						// start point instead of choosing new targets.
						if (SceneEnv.avatarTwoHealth <= 0f)
						{
							retracingFromAvatarTwoBack = true;
							FindNewTargetForAvatarRetracingBackofDownSide2();
							FindNewTarget();
							state = EnemyState.Walk;
						}
					}
					else
					{
						SceneEnv.IsAvatarTwoUnderAttack = false;
						FindNewTargetForAvatarChasingOfDownSide2();
						FindNewTarget();
						state = EnemyState.Walk;
					}
				}
				break;
			case EnemyState.Dead:
				if (Chktime.CheckTimeCounter(0.75f))
				{
					if (body.animationController.AnimationClip.Name != "Die Idle1") body.PlayAnimation("Die Down");
					SceneEnv.NoofEnemyshots++;
					SceneEnv.Score += 100;
					Player.MoneyLeft += 100;
					UpdateScoreString();
					ResetAllEnemeyParameters();
					state = EnemyState.None;
					body.position = RandomVarClass.GetRandomVector3(new Vector3(-300f, 1000f, 1300f), new Vector3(300f, 1000f, 1100f));
					body.AnimationSceneObject.Visibility = ObjectVisibility.None;
				}
				break;
			case EnemyState.None:
				if (body.animationController.AnimationClip.Name != "Idle") body.PlayAnimation("Idle");
				health = 100f;
				if (SceneEnv.totalEnemiesAlive > 0)
				{
					SceneEnv.totalEnemiesAlive--;
					SelectRandomBaseForZombies();
					CalculateDefaultHalfFullTargetsForUp();
					CalculateDefaultHalfFullTargetsForDown();
					DecideWhetherToAttackAvatarOne();
					ChooseRightTargetPositions();
					FindNewTarget();
					body.AnimationSceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
					state = EnemyState.Walk;
				}
				break;
			}
			UpDateWorld();
		}

		/// <summary>
		/// Clears the routing and chase flags before the next respawn. It leaves health, state,
		/// collidedWithHoleTex, lastSlabRecorded, the avatar-move latches and the jump fields
		/// unchanged; the movers set those themselves.
		/// </summary>
		public void ResetAllEnemeyParameters()
		{
			createRandomPoint = false;
			enemyGotLocked = false;
			avatarOnesDefaultPositionReached = false;
			comingFromUpBridge1After12slabs = false;
			comingFromDownBridge3After15slabs = false;
			zombieReachedDefaultTargetPos = false;
			generatedOnMainPath = false;
			upZombieReachedDefaultTargetPos = false;
			upZombieReachedHalfTargetPos = false;
			downZombieReachedDefaultTargetPos = false;
			downZombieReachedHalfTargetPos = false;
			downZombieTakenDeadPosition = false;
			downZombieGotLocked = false;
			upZombieGotLocked = false;
			decidedToAttackAvatarOnSlabs = false;
			decidedToAttackAvatarTwoOnSlabs = false;
			retracingFromAvatarTwoBack = false;
		}

		/// <summary>
		/// Down side bridge 3 mover, like down side bridge 1. Arriving with 15 or more slabs sends
		/// the enemy straight to Ground with every down-route flag set.
		/// </summary>
		public void MoveDownSide3Enemy()
		{
			switch (state)
			{
			case EnemyState.Walk:
				if (body.animationController.AnimationClip.Name != "Walk") body.PlayAnimation("Walk");
				if (body.AnimationSceneObject.Visibility != ObjectVisibility.None)
				{
					if (Vector3.Distance(body.position, target.targetPos) < 1f)
					{
						if (SceneEnv.lstslabs.Count < 15)
						{
							downZombieReachedHalfTargetPos = false;
							downZombieReachedDefaultTargetPos = false;
							baseState = EnemyBaseLocation.DownBridge;
							CalculateDefaultHalfFullTargetsForDown();
							ChooseRightTargetPositions();
							FindNewTarget();
						}
						else
						{
							downZombieReachedHalfTargetPos = true;
							downZombieReachedDefaultTargetPos = true;
							baseState = EnemyBaseLocation.Ground;
							zombieReachedDefaultTargetPos = true;
							FindTargetPositions();
							FindNewTarget();
						}
					}
					else
					{
						curPos = body.position;
						dirVec3 = target.targetPos;
						body.position += Vector3.Normalize(dirVec3 - curPos) * speed;
						body.Rotation = new Vector3(0f, Util.AngleTo(dirVec3, curPos).Y, 0f);
					}
				}
				break;
			case EnemyState.Attack:
				if (health > 0f)
				{
					if (body.animationController.AnimationClip.Name != "Attack") body.PlayAnimation("Attack");
					if (Vector3.Distance(body.position, SceneEnv.Avatar.body.Position) <= 1f)
					{
						SceneEnv.avatarHealth -= 0.0005f;
						if (SceneEnv.avatarHealth <= 0f)
						{
							FindTargetPositionsForDownSide3();
							FindNewTarget();
							state = EnemyState.Walk;
						}
					}
					else if (SceneEnv.lstslabs.Count > 0)
					{
						if (Vector3.Distance(body.position, target.targetPos) <= 1f)
						{
							SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].SlabHealth -= 0.01f;
							if (SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].SlabHealth <= 50f)
							{
								SceneEnv.currSlabIndex = SceneEnv.lstslabs.Count - 1;
								SceneEnv.prevSlabIndex = SceneEnv.lstslabs.Count - 2;
								if (SceneEnv.currSlabIndex >= 1)
								{
									if (SceneEnv.currSlabIndex < 30)
									{
										SceneEnv.avatar_TargetPos = SceneEnv.lstslabs[SceneEnv.prevSlabIndex].body.Position;
									}
								}
								else
								{
									SceneEnv.avatar_TargetPos = defaultTargetPos;
								}
								SceneEnv.moveAvatar = true;
							}
							if (SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].SlabHealth <= 0f)
							{
								SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].sceneObject.Visibility = ObjectVisibility.None;
								SceneEnv.lstslabs[SceneEnv.lstslabs.Count - 1].glassObj.sceneObject.Visibility = ObjectVisibility.None;
								SceneEnv.lstslabs.RemoveAt(SceneEnv.lstslabs.Count - 1);
								FindTargetPositionsForDownSide3();
								FindNewTarget();
								state = EnemyState.Walk;
							}
							if (!(SceneEnv.lstslabs.Count > 0))
							{
								FindTargetPositionsForDownSide3();
								FindNewTarget();
								state = EnemyState.Walk;
							}
						}
					}
					if (!collidedWithHoleTex && CheckCollwidHoleTexNenemies(this))
					{
						collidedWithHoleTex = true;
						if (body.animationController.AnimationClip.Name != "Idle") body.PlayAnimation("Idle");
					}
					if (collidedWithHoleTex)
					{
						body.position -= new Vector3(0f, 0.1f, 0f);
						if (body.position.Y <= 970f)
						{
							state = EnemyState.Dead;
							collidedWithHoleTex = false;
							Engine.GameSound.SoundName = "Scream";
							Engine.GameSound.PlaySound();
							if (body.animationController.AnimationClip.Name != "Die Down") body.PlayAnimation("Die Down");
						}
					}
				}
				break;
			case EnemyState.Dead:
				if (Chktime.CheckTimeCounter(0.75f))
				{
					if (body.animationController.AnimationClip.Name != "Die Idle1") body.PlayAnimation("Die Down");
					SceneEnv.NoofEnemyshots++;
					SceneEnv.Score += 100;
					Player.MoneyLeft += 100;
					UpdateScoreString();
					ResetAllEnemeyParameters();
					state = EnemyState.None;
					body.position = RandomVarClass.GetRandomVector3(new Vector3(-300f, 1000f, 1300f), new Vector3(300f, 1000f, 1100f));
					body.AnimationSceneObject.Visibility = ObjectVisibility.None;
				}
				break;
			case EnemyState.None:
				if (body.animationController.AnimationClip.Name != "Idle") body.PlayAnimation("Idle");
				health = 100f;
				if (SceneEnv.totalEnemiesAlive > 0)
				{
					SceneEnv.totalEnemiesAlive--;
					SelectRandomBaseForZombies();
					CalculateDefaultHalfFullTargetsForUp();
					CalculateDefaultHalfFullTargetsForDown();
					DecideWhetherToAttackAvatarOne();
					ChooseRightTargetPositions();
					FindNewTarget();
					body.AnimationSceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
					state = EnemyState.Walk;
				}
				break;
			}
			UpDateWorld();
		}

		/// <summary>
		/// Up-tower cycle: a Walk call rolls a wait and switches to Hide. After the wait Hide
		/// requests a jump, and Jump runs DoJumpFromUp each call. On landing the code after the
		/// switch turns the enemy into a Ground enemy past its default waypoint.
		/// </summary>
		public void MoveUpTowerEnemy()
		{
			// This lift runs before the switch. Hide sets moveUpEnemy, so the next call lifts the
			// body 10 units and sets jumpIsOn before the Jump case calls DoJumpFromUp.
			if (moveUpEnemy)
			{
				body.position += new Vector3(0f, 10f, 0f);
				moveUpEnemy = false;
				jumpIsOn = true;
			}
			switch (state)
			{
			case EnemyState.Walk:
				randomTimeCounterVar = RandomVarClass.GetRandomInt(4, 8);
				randomTimeCounterVar1 = RandomVarClass.GetRandomInt(0, 3);
				state = EnemyState.Hide;
				break;
			case EnemyState.Attack:
				break;
			case EnemyState.Dead:
				if (Chktime.CheckTimeCounter(0.75f))
				{
					if (body.animationController.AnimationClip.Name != "Die Idle1") body.PlayAnimation("Die Down");
					SceneEnv.NoofEnemyshots++;
					SceneEnv.Score += 100;
					Player.MoneyLeft += 100;
					UpdateScoreString();
					ResetAllEnemeyParameters();
					state = EnemyState.None;
					body.position = RandomVarClass.GetRandomVector3(new Vector3(-300f, 1000f, 1300f), new Vector3(300f, 1000f, 1100f));
					body.AnimationSceneObject.Visibility = ObjectVisibility.None;
				}
				break;
			case EnemyState.Jump:
				if (!isJumpHappenedOnce)
				{
					if (body.animationController.AnimationClip.Name != "Jump") body.PlayAnimation("Jump");
					isJumpHappenedOnce = true;
				}
				DoJumpFromUp();
				break;
			case EnemyState.Hide:
				if (body.animationController.AnimationClip.Name != "Idle") body.PlayAnimation("Idle");
				if (ChkTimeForJump.CheckTimeCounter(randomTimeCounterVar + randomTimeCounterVar1))
				{
					moveUpEnemy = true;
					state = EnemyState.Jump;
				}
				break;
			// This respawn skips DecideWhetherToAttackAvatarOne, and tower spawns go straight to
			// Hide. That skips the Walk roll, so the wait uses the counters last rolled, which are
			// 0 before any roll.
			case EnemyState.None:
				if (body.animationController.AnimationClip.Name != "Idle") body.PlayAnimation("Idle");
				health = 100f;
				jumpDone = false;
				jumpTowardsGnd = false;
				if (SceneEnv.totalEnemiesAlive > 0)
				{
					SceneEnv.totalEnemiesAlive--;
					SelectRandomBaseForZombies();
					CalculateDefaultHalfFullTargetsForUp();
					CalculateDefaultHalfFullTargetsForDown();
					ChooseRightTargetPositions();
					FindNewTarget();
					body.AnimationSceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
					if (baseState == EnemyBaseLocation.UpTower || baseState == EnemyBaseLocation.DownTower)
					{
						state = EnemyState.Hide;
					}
					else
					{
						state = EnemyState.Walk;
					}
				}
				break;
			}
			// Landing is handled after the switch, so the enemy starts walking toward slab and
			// avatar targets on the same call it lands.
			if (jumpDone)
			{
				zombieReachedDefaultTargetPos = true;
				isJumpHappenedOnce = false;
				baseState = EnemyBaseLocation.Ground;
				state = EnemyState.Walk;
				FindTargetPositions();
				FindNewTarget();
				jumpDone = false;
				jumpTowardsGnd = false;
			}
			UpDateWorld();
		}

		/// <summary>
		/// Down-tower twin of MoveUpTowerEnemy, calling DoJumpFromDown for the jump.
		/// </summary>
		public void MoveDownTowerEnemy()
		{
			if (moveUpEnemy)
			{
				body.position += new Vector3(0f, 10f, 0f);
				moveUpEnemy = false;
				jumpIsOn = true;
			}
			switch (state)
			{
			case EnemyState.Walk:
				randomTimeCounterVar = RandomVarClass.GetRandomInt(4, 8);
				randomTimeCounterVar1 = RandomVarClass.GetRandomInt(0, 3);
				state = EnemyState.Hide;
				break;
			case EnemyState.Attack:
				break;
			case EnemyState.Dead:
				if (Chktime.CheckTimeCounter(0.75f))
				{
					if (body.animationController.AnimationClip.Name != "Die Idle1") body.PlayAnimation("Die Down");
					SceneEnv.NoofEnemyshots++;
					SceneEnv.Score += 100;
					Player.MoneyLeft += 100;
					UpdateScoreString();
					ResetAllEnemeyParameters();
					state = EnemyState.None;
					body.position = RandomVarClass.GetRandomVector3(new Vector3(-300f, 1000f, 1300f), new Vector3(300f, 1000f, 1100f));
					body.AnimationSceneObject.Visibility = ObjectVisibility.None;
				}
				break;
			case EnemyState.Jump:
				if (!isJumpHappenedOnce)
				{
					if (body.animationController.AnimationClip.Name != "Jump") body.PlayAnimation("Jump");
					isJumpHappenedOnce = true;
				}
				DoJumpFromDown();
				break;
			case EnemyState.Hide:
				if (body.animationController.AnimationClip.Name != "Idle") body.PlayAnimation("Idle");
				if (ChkTimeForJump.CheckTimeCounter(randomTimeCounterVar + randomTimeCounterVar1))
				{
					moveUpEnemy = true;
					state = EnemyState.Jump;
				}
				break;
			case EnemyState.None:
				if (body.animationController.AnimationClip.Name != "Idle") body.PlayAnimation("Idle");
				health = 100f;
				jumpDone = false;
				jumpTowardsGnd = false;
				if (SceneEnv.totalEnemiesAlive > 0)
				{
					SceneEnv.totalEnemiesAlive--;
					SelectRandomBaseForZombies();
					CalculateDefaultHalfFullTargetsForUp();
					CalculateDefaultHalfFullTargetsForDown();
					ChooseRightTargetPositions();
					FindNewTarget();
					body.AnimationSceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
					if (baseState == EnemyBaseLocation.UpTower || baseState == EnemyBaseLocation.DownTower)
					{
						state = EnemyState.Hide;
					}
					else
					{
						state = EnemyState.Walk;
					}
				}
				break;
			}
			if (jumpDone)
			{
				zombieReachedDefaultTargetPos = true;
				isJumpHappenedOnce = false;
				baseState = EnemyBaseLocation.Ground;
				state = EnemyState.Walk;
				FindTargetPositions();
				FindNewTarget();
				jumpDone = false;
				jumpTowardsGnd = false;
			}
			UpDateWorld();
		}

		/// <summary>
		/// Moves the enemy along a two-phase arc for a Right jump. The first armed call records the
		/// start and sets the direction to (-35,40,0) normalized, about (-0.66,0.75,0). At 40 units
		/// above the start the direction becomes about (-0.66,-0.75,0). Each call moves deltaX
		/// along it and grows deltaX by deltaY, resetting to 0.6 once it passes 2.5. At Y 1000 or
		/// below the body is clamped to 1000 and jumpDone is set.
		/// </summary>
		public void DoJumpFromUp()
		{
			if (jumpIsOn)
			{
				jumpStartNow = true;
				jumpIsOn = false;
				jumpStartPosition = body.position;
				Engine.GameSound.SoundName = "swosh1";
				Engine.GameSound.PlaySound();
				if (enemyJumpDirection == Direction.Right)
				{
					jumpDirection = Vector3.Normalize(body.position + new Vector3(-35f, 40f, 0f) - jumpStartPosition);
				}
			}
			if (!jumpTowardsGnd)
			{
				if (body.position.Y >= jumpStartPosition.Y + 40f)
				{
					if (enemyJumpDirection == Direction.Right)
					{
						// Adding and subtracting body.position cancels out, so the new direction
						// is just (-35,-40,0) normalized.
						jumpDirection = Vector3.Normalize(body.position + new Vector3(-35f, -40f, 0f) - body.position);
					}
					jumpTowardsGnd = true;
				}
			}
			if (jumpStartNow)
			{
				body.position += jumpDirection * deltaX;
				deltaX *= deltaY;
				if (deltaX > 2.5f)
				{
					deltaX = 0.6f;
				}
				if (body.position.Y <= 1000f)
				{
					jumpStartNow = false;
					jumpDone = true;
					body.position = new Vector3(body.position.X, 1000f, body.position.Z);
				}
			}
		}

		/// <summary>
		/// Mirror of DoJumpFromUp for Left jumps, heading toward +X. The step is reset to 0.2 once
		/// it passes 0.6, so after the first 0.6 step it grows 0.2, 0.22, 0.242 and so on, climbing
		/// back past 0.6 after 12 growth steps.
		/// </summary>
		public void DoJumpFromDown()
		{
			if (jumpIsOn)
			{
				jumpStartNow = true;
				jumpIsOn = false;
				jumpStartPosition = body.position;
				Engine.GameSound.SoundName = "swosh1";
				Engine.GameSound.PlaySound();
				if (enemyJumpDirection == Direction.Left)
				{
					jumpDirection = Vector3.Normalize(body.position + new Vector3(35f, 40f, 0f) - jumpStartPosition);
				}
			}
			if (!jumpTowardsGnd)
			{
				if (body.position.Y >= jumpStartPosition.Y + 40f)
				{
					if (enemyJumpDirection == Direction.Left)
					{
						jumpDirection = Vector3.Normalize(body.position + new Vector3(35f, -40f, 0f) - body.position);
					}
					jumpTowardsGnd = true;
				}
			}
			if (jumpStartNow)
			{
				body.position += jumpDirection * deltaX;
				deltaX *= deltaY;
				if (deltaX > 0.6f)
				{
					deltaX = 0.2f;
				}
				if (body.position.Y <= 1000f)
				{
					jumpStartNow = false;
					jumpDone = true;
					body.position = new Vector3(body.position.X, 1000f, body.position.Z);
				}
			}
		}

		/// <summary>
		/// Checks the current gun's bullets against this enemy and applies at most one hit per
		/// call. A machine-gun hit needs a box overlap and costs 50 health. A missile within 200
		/// units or a hole-launcher box overlap costs 100 and triggers a yellow explosion. The
		/// bullet that hit is deactivated, hidden and moved back to the aim.
		/// </summary>
		private bool CheckCollwidBullets(Enemy enemy)
		{
			for (int i = 0; i < Player.currentGun.lstbullet.Count; i++)
			{
				if (Player.currentGun == SceneEnv.machineGun)
				{
					if (Player.currentGun.lstbullet[i].isActive && Player.currentGun.lstbullet[i].body.BoundingBox.Intersects(enemy.body.BoundingBox))
					{
						enemy.health -= 50f;
						Player.currentGun.lstbullet[i].isActive = false;
						Player.currentGun.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
						Player.currentGun.lstbullet[i].body.Position = SceneEnv.Aim.body.Position;
						return true;
					}
				}
				else if (Player.currentGun == SceneEnv.missileLancher)
				{
					if (Player.currentGun.lstbullet[i].isActive && Vector3.Distance(Player.currentGun.lstbullet[i].body.Position, enemy.body.position) <= 200f)
					{
						enemy.health -= 100f;
						Engine.GameSound.SoundName = "explosion_sound_2";
						Engine.GameSound.PlaySound();
						SceneEnv.explosionParticleSystem.World = Matrix.CreateTranslation(Player.currentGun.lstbullet[i].body.Position + new Vector3(0f, 0.5f, 0f));
						SceneEnv.explosionParticleSystem.ExplosionColor = Color.Yellow;
						SceneEnv.explosionParticleSystem.SetupToAutoExplodeEveryInterval(1f);
						Player.currentGun.lstbullet[i].isActive = false;
						Player.currentGun.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
						Player.currentGun.lstbullet[i].body.Position = SceneEnv.Aim.body.Position;
						return true;
					}
				}
				else if (Player.currentGun == SceneEnv.holeLauncher && Player.currentGun.lstbullet[i].isActive && Player.currentGun.lstbullet[i].body.BoundingBox.Intersects(enemy.body.BoundingBox))
				{
					enemy.health -= 100f;
					Engine.GameSound.SoundName = "explosion_sound_2";
					Engine.GameSound.PlaySound();
					SceneEnv.explosionParticleSystem.World = Matrix.CreateTranslation(Player.currentGun.lstbullet[i].body.Position + new Vector3(0f, 0.5f, 0f));
					SceneEnv.explosionParticleSystem.ExplosionColor = Color.Yellow;
					SceneEnv.explosionParticleSystem.SetupToAutoExplodeEveryInterval(1f);
					Player.currentGun.lstbullet[i].isActive = false;
					Player.currentGun.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
					Player.currentGun.lstbullet[i].body.Position = SceneEnv.Aim.body.Position;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Hole hit test against each broken slab left by the hole launcher. BoundingBox.Contains
		/// returns Intersects only for partial overlap, so an enemy box lying wholly inside a hole
		/// box returns Contains and is not reported.
		/// </summary>
		private bool CheckCollwidHoleTexNenemies(Enemy enemy)
		{
			for (int i = 0; i < SceneEnv.holeLauncher.lstBrokenSlab.Count; i++)
			{
				if (SceneEnv.holeLauncher.lstBrokenSlab[i].body.BoundingBox.Contains(enemy.body.BoundingBox) == ContainmentType.Intersects)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// XNA multiplies row vectors, so the body turns about Y, then X, then Z, then is scaled
		/// and moved to body.position.
		/// </summary>
		public void UpDateWorld()
		{
			body.AnimationSceneObject.World = Matrix.CreateRotationY(body.Rotation.Y) * Matrix.CreateRotationX(body.Rotation.X) *
				Matrix.CreateRotationZ(body.Rotation.Z) * Matrix.CreateScale(body.scale) * Matrix.CreateTranslation(body.position);
		}

		/// <summary>
		/// Only resets the state; on the next Update the mover's None case respawns the enemy if
		/// totalEnemiesAlive allows it.
		/// </summary>
		public void Reset()
		{
			state = EnemyState.None;
		}

		/// <summary>
		/// Returns a point at a random whole-number radius from center, at angle radians measured
		/// in the XZ plane and 1 unit above center. Center (0,1000,0), radius 10 and angle 0 give
		/// (10,1001,0).
		/// </summary>
		public Vector3 GetPosInACircle(Vector3 center, int minRadius, int maxRadius, float angle)
		{
			int radius = RandomVarClass.GetRandomInt(minRadius, maxRadius);
			return center + new Vector3
				(
					(float)(radius * Math.Cos(angle)),
					1f,
					(float)(radius * Math.Sin(angle))
				);
		}
	}
}
