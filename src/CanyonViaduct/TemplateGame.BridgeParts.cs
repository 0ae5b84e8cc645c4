/*
 * Builds the bridge scene's pieces (slabs with glass panels, a shield, pillars, small and long
 * bridges, towers and bridge towers), fills the SceneEnv lists with them, and sets up the game
 * audio. Each Create method follows one pattern: wrap a model field in a GameObject at the given
 * position, set its boundary points, compose World from its Euler rotation, scale and position,
 * fix its bounding-box size, then pass model and World to LoadEffect, which fills the sceneObject
 * whose visibility is set last. The batch methods call these factories in loops, placing piece i
 * at a base vector plus or minus i times an offset, and append each result to a SceneEnv list.
 * Most factories also write the new object into a shared field of the game, so that field holds
 * the piece built most recently.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using YEngine;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using SynapseGaming.LightingSystem.Core;
using Microsoft.Xna.Framework.Graphics.PackedVector;

namespace CanyonViaduct
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class TemplateGame : Game
    {
        #region Enums
        private enum GamePlayState
        {
            None,
            SunburnScreen,
            FlashScreen,
            StartScreen,
            Menu,
            Run,
            CheckProfileStorage,
            StartTransition,
            LevelEndTransition,
            Shoppingscreen,
            LevelRestart,
            GotoNextLevel,
            LevelEndScreen,
            IntroScreen,
            ScriptScreen,
            EndScreen
        }
        #endregion

        #region Slab

        /// <summary>
        /// Builds a slab body from slabmodel and a glass panel from Glassmodel at the same
        /// position. Both parts render and cast shadows, and the collapse, slide and under-collapse
        /// flags start false. The result is also stored in the shared slab field, so a later call
        /// replaces what that field refers to.
        /// </summary>
        public Slab CreateSlab(Vector3 pos)
        {

            slab = new Slab();
            slab.body = new GameObject(ref slabmodel, pos, BoundingBoxTypes.BoundingBox);

            // Body boundary points span -moveScale to moveScale in X and Y, with Z fixed at -100
            // on both corners.
            slab.body.SetBoundaryPoints(new Vector3(-1 * moveScale, -1 * moveScale, -100), new Vector3(moveScale, moveScale, -100));

            // World uses the rotation, scale and position the GameObject has at this moment. In
            // XNA's row-vector order a vertex is rotated about Y, then X, then Z, then scaled,
            // then moved. The Scale assignment on the next line does not rebuild World.
            slab.World = Matrix.CreateRotationY(slab.body.EulerRotation.Y) * Matrix.CreateRotationX(slab.body.EulerRotation.X) * Matrix.CreateRotationZ(slab.body.EulerRotation.Z) * Matrix.CreateScale(slab.body.Scale) * Matrix.CreateTranslation(slab.body.Position);
            slab.body.Scale = new Vector3(1, 1, 1);
            slab.body.IsDisposable = false;
            // Integer division gives a box of (60, 10, 60).
            slab.body.BoundingBoxSize = new Vector3(600 / 10, 100 / 10, 600 / 10);

            // Health starts at moveScale, the same value that sets the boundary extent.
            slab.SlabHealth = moveScale;
            slab.isUnderCollapse = false;
            slab.collapseSlab = false;
            slab.slideSlab = false;

            // sceneObject is passed by reference and dereferenced on the next line, so LoadEffect
            // must leave it assigned.
            LoadEffect(slab.body.Model, ref slab.World, ref slab.sceneObject);
            slab.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;

            slab.glassObj = new SunburnObject();
            slab.glassObj.body = new GameObject(ref Glassmodel, pos, BoundingBoxTypes.BoundingBox);
            // Glass boundary points use -moveScale for Z on both corners, where the body uses
            // -100.
            slab.glassObj.body.SetBoundaryPoints(new Vector3(-1 * moveScale, -1 * moveScale, -1 * moveScale), new Vector3(moveScale, moveScale, -1 * moveScale));
            slab.glassObj.World = Matrix.CreateRotationY(slab.glassObj.body.EulerRotation.Y) * Matrix.CreateRotationX(slab.glassObj.body.EulerRotation.X) * Matrix.CreateRotationZ(slab.glassObj.body.EulerRotation.Z) * Matrix.CreateScale(slab.glassObj.body.Scale) * Matrix.CreateTranslation(slab.glassObj.body.Position);
            slab.glassObj.body.Scale = new Vector3(1, 1, 1);
            slab.glassObj.body.IsDisposable = false;
            // The glass box keeps the slab's width and depth of 60 but takes its height from
            // worldScale.
            slab.glassObj.body.BoundingBoxSize = new Vector3(600 / 10, worldScale, 600 / 10);  

            LoadEffect(slab.glassObj.body.Model, ref slab.glassObj.World, ref slab.glassObj.sceneObject);
            slab.glassObj.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;

            return slab;
        }

        /// <summary>
        /// Same assembly as CreateSlab, but it uses oldSlabModel for the body and
        /// oldGlassModels[glassModelNum] for the glass. The body is built invisible while the glass
        /// renders with shadows. The collapse and slide flags are not set here, so they keep
        /// whatever a new Slab holds.
        /// </summary>
        public Slab CreateOldSlab(Vector3 pos, int glassModelNum)
        {
            slab = new Slab();
            slab.body = new GameObject(ref oldSlabModel, pos, BoundingBoxTypes.BoundingBox);

            slab.body.SetBoundaryPoints(new Vector3(-1 * moveScale, -1 * moveScale, -100), new Vector3(moveScale, moveScale, -100));

            slab.World = Matrix.CreateRotationY(slab.body.EulerRotation.Y) * Matrix.CreateRotationX(slab.body.EulerRotation.X) * Matrix.CreateRotationZ(slab.body.EulerRotation.Z) * Matrix.CreateScale(slab.body.Scale) * Matrix.CreateTranslation(slab.body.Position);
            slab.body.Scale = new Vector3(1, 1, 1);
            slab.body.IsDisposable = false;
            slab.body.BoundingBoxSize = new Vector3(600/10, 100/10, 600/10);

            slab.SlabHealth = moveScale;     

            LoadEffect(slab.body.Model, ref slab.World, ref slab.sceneObject);
            slab.sceneObject.Visibility = ObjectVisibility.None;

            slab.glassObj = new SunburnObject();
            // glassModelNum is used directly as an index into oldGlassModels, so it must be a
            // valid index of that array.
            slab.glassObj.body = new GameObject(ref oldGlassModels[glassModelNum], pos, BoundingBoxTypes.BoundingBox);
            slab.glassObj.body.SetBoundaryPoints(new Vector3(-1 * moveScale, -1 * moveScale, -1 * moveScale), new Vector3(moveScale, moveScale, -1 * moveScale));
            slab.glassObj.World = Matrix.CreateRotationY(slab.glassObj.body.EulerRotation.Y) * Matrix.CreateRotationX(slab.glassObj.body.EulerRotation.X) * Matrix.CreateRotationZ(slab.glassObj.body.EulerRotation.Z) * Matrix.CreateScale(slab.glassObj.body.Scale) * Matrix.CreateTranslation(slab.glassObj.body.Position);
            slab.glassObj.body.Scale = new Vector3(1, 1, 1);
            slab.glassObj.body.IsDisposable = false;
            slab.glassObj.body.BoundingBoxSize = new Vector3(600/10, worldScale, 600/10);  

            LoadEffect(slab.glassObj.body.Model, ref slab.glassObj.World, ref slab.glassObj.sceneObject);
            slab.glassObj.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;

            return slab;
        }

        /// <summary>
        /// Variant of CreateOldSlab with body and glass both turned a quarter turn about Y. Both
        /// parts render and cast shadows.
        /// </summary>
        public Slab CreateOldSideSlab(Vector3 pos, int glassModelNum)
        {
            slab = new Slab();
            slab.body = new GameObject(ref oldSlabModel, pos, BoundingBoxTypes.BoundingBox);

            slab.body.SetBoundaryPoints(new Vector3(-1 * moveScale, -1 * moveScale, -100), new Vector3(moveScale, moveScale, -100));
            slab.body.Scale = new Vector3(1, 1, 1);
            // 1.57 radians is about a quarter turn. It is set before World is composed, so it does
            // take effect in World.
            slab.body.EulerRotation = new Vector3(0, 1.57f, 0);
            slab.World = Matrix.CreateRotationY(slab.body.EulerRotation.Y) * Matrix.CreateRotationX(slab.body.EulerRotation.X) * Matrix.CreateRotationZ(slab.body.EulerRotation.Z) * Matrix.CreateScale(slab.body.Scale) * Matrix.CreateTranslation(slab.body.Position);

            slab.body.IsDisposable = false;
            slab.body.BoundingBoxSize = new Vector3(600/10, 100/10, 600/10);

            slab.SlabHealth = moveScale;

            LoadEffect(slab.body.Model, ref slab.World, ref slab.sceneObject);
            slab.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;

            slab.glassObj = new SunburnObject();
            slab.glassObj.body = new GameObject(ref oldGlassModels[glassModelNum], pos, BoundingBoxTypes.BoundingBox);
            slab.glassObj.body.SetBoundaryPoints(new Vector3(-1 * moveScale, -1 * moveScale, -1 * moveScale), new Vector3(moveScale, moveScale, -1 * moveScale));
            
            slab.glassObj.body.Scale = new Vector3(1, 1, 1);
            // The glass gets the same quarter turn before its World is composed, which keeps it
            // lined up with the body.
            slab.glassObj.body.EulerRotation = new Vector3(0, 1.57f, 0);
            slab.glassObj.World = Matrix.CreateRotationY(slab.glassObj.body.EulerRotation.Y) * Matrix.CreateRotationX(slab.glassObj.body.EulerRotation.X) * Matrix.CreateRotationZ(slab.glassObj.body.EulerRotation.Z) * Matrix.CreateScale(slab.glassObj.body.Scale) * Matrix.CreateTranslation(slab.glassObj.body.Position);
            slab.glassObj.body.IsDisposable = false;
            slab.glassObj.body.BoundingBoxSize = new Vector3(600/10, worldScale, 600/10);  

            LoadEffect(slab.glassObj.body.Model, ref slab.glassObj.World, ref slab.glassObj.sceneObject);
            slab.glassObj.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;

            return slab;
        }

        /// <summary>
        /// Builds a shield at the origin from slabmodel that starts hidden, with health from
        /// moveScale and a fresh CheckTime timer. It uses a local variable, so unlike the other
        /// factories it overwrites no shared field.
        /// </summary>
        public Shiled CreateShield()
        {
            Shiled shield = new Shiled();
            shield.body = new GameObject(ref slabmodel, Vector3.Zero, BoundingBoxTypes.BoundingBox);

            shield.body.SetBoundaryPoints(new Vector3(-1 * moveScale, -1 * moveScale, -100), new Vector3(moveScale, moveScale, -100));

            shield.World = Matrix.CreateRotationY(shield.body.EulerRotation.Y) * Matrix.CreateRotationX(shield.body.EulerRotation.X) * Matrix.CreateRotationZ(shield.body.EulerRotation.Z) * Matrix.CreateScale(shield.body.Scale) * Matrix.CreateTranslation(shield.body.Position);
            shield.body.Scale = new Vector3(1, 1, 1);
            shield.body.IsDisposable = false;
            // Integer division gives (40, 8, 10), a smaller box than the slab's (60, 10, 60).
            shield.body.BoundingBoxSize = new Vector3(200 / 5, 40 / 5, 50 / 5);

            shield.ShieldHealth = moveScale;
            shield.timer = new CheckTime();

            LoadEffect(shield.body.Model, ref shield.World, ref shield.sceneObject);
            shield.sceneObject.Visibility = ObjectVisibility.None;

            return shield;
        }

        /// <summary>
        /// Builds a visible pillar from pillarModel in the Standing state, turned a quarter turn
        /// about Z, with movePillar false. The result is also kept in the shared pillar field.
        /// </summary>
        public Pillar CreatePillar(Vector3 pos)
        {
            pillar = new Pillar();
            pillar.body = new GameObject(ref pillarModel, pos, BoundingBoxTypes.BoundingBox);

            pillar.body.SetBoundaryPoints(new Vector3(-1 * moveScale, -1 * moveScale, -100), new Vector3(moveScale, moveScale, -100));

            pillar.body.Scale = new Vector3(1, 1, 1);
            pillar.body.EulerRotation = new Vector3(0, 0, 1.57f);
            pillar.pillarState = PillarState.Standing;

            pillar.movePillar = false;

            pillar.World = Matrix.CreateRotationY(pillar.body.EulerRotation.Y) * Matrix.CreateRotationX(pillar.body.EulerRotation.X) * Matrix.CreateRotationZ(pillar.body.EulerRotation.Z) * Matrix.CreateScale(pillar.body.Scale) * Matrix.CreateTranslation(pillar.body.Position);

            pillar.body.IsDisposable = false;
            pillar.body.BoundingBoxSize = new Vector3(600 / 10, 100 / 10, 600 / 10);

            LoadEffect(pillar.body.Model, ref pillar.World, ref pillar.sceneObject);
            pillar.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;

            return pillar;
        }

        /// <summary>
        /// Builds a hidden small-bridge piece from smallBridgeModel, turned a quarter turn about Y.
        /// It is stored in the smallbridge field as well as returned.
        /// </summary>
        public SmallBridge CreateSmallBridge(Vector3 pos)
        {
            smallbridge = new SmallBridge();
            smallbridge.body = new GameObject(ref smallBridgeModel, pos, BoundingBoxTypes.BoundingBox);

            smallbridge.body.SetBoundaryPoints(new Vector3(-1 * moveScale, -1 * moveScale, -100), new Vector3(moveScale, moveScale, -100));

            smallbridge.body.Scale = new Vector3(1, 1, 1);
            smallbridge.body.EulerRotation = new Vector3(0, 1.57f, 0);

            smallbridge.World = Matrix.CreateRotationY(smallbridge.body.EulerRotation.Y) * Matrix.CreateRotationX(smallbridge.body.EulerRotation.X) * Matrix.CreateRotationZ(smallbridge.body.EulerRotation.Z) * Matrix.CreateScale(smallbridge.body.Scale) * Matrix.CreateTranslation(smallbridge.body.Position);

            smallbridge.body.IsDisposable = false;
            smallbridge.body.BoundingBoxSize = new Vector3(600 / 10, 100 / 10, 600 / 10);

            LoadEffect(smallbridge.body.Model, ref smallbridge.World, ref smallbridge.sceneObject);
            smallbridge.sceneObject.Visibility = ObjectVisibility.None;

            return smallbridge;
        }

        /// <summary>
        /// Same as CreateSmallBridge but with longBridgeModel and the longBridge field; the
        /// returned type is still SmallBridge.
        /// </summary>
        public SmallBridge CreateLongBridge(Vector3 pos)
        {
            longBridge = new SmallBridge();
            longBridge.body = new GameObject(ref longBridgeModel, pos, BoundingBoxTypes.BoundingBox);

            longBridge.body.SetBoundaryPoints(new Vector3(-1 * moveScale, -1 * moveScale, -100), new Vector3(moveScale, moveScale, -100));

            longBridge.body.Scale = new Vector3(1, 1, 1);
            longBridge.body.EulerRotation = new Vector3(0, 1.57f, 0);

            longBridge.World = Matrix.CreateRotationY(longBridge.body.EulerRotation.Y) * Matrix.CreateRotationX(longBridge.body.EulerRotation.X) * Matrix.CreateRotationZ(longBridge.body.EulerRotation.Z) * Matrix.CreateScale(longBridge.body.Scale) * Matrix.CreateTranslation(longBridge.body.Position);

            longBridge.body.IsDisposable = false;
            longBridge.body.BoundingBoxSize = new Vector3(600 / 10, 100 / 10, 600 / 10);

            LoadEffect(longBridge.body.Model, ref longBridge.World, ref longBridge.sceneObject);
            longBridge.sceneObject.Visibility = ObjectVisibility.None;

            return longBridge;
        }

        /// <summary>
        /// Builds a visible, unrotated tower from towerModel with moveTower false and jumpDirection
        /// Right. It is also stored in the tower field.
        /// </summary>
        public Tower CreateTower(Vector3 pos)
        {
            tower = new Tower();
            tower.body = new GameObject(ref towerModel, pos, BoundingBoxTypes.BoundingBox);

            tower.body.SetBoundaryPoints(new Vector3(-1 * moveScale, -1 * moveScale, -100), new Vector3(moveScale, moveScale, -100));

            tower.body.Scale = new Vector3(1, 1, 1);
            tower.body.EulerRotation = new Vector3(0, 0, 0);

            tower.moveTower = false;
            tower.jumpDirection = Direction.Right;

            tower.World = Matrix.CreateRotationY(tower.body.EulerRotation.Y) * Matrix.CreateRotationX(tower.body.EulerRotation.X) * Matrix.CreateRotationZ(tower.body.EulerRotation.Z) * Matrix.CreateScale(tower.body.Scale) * Matrix.CreateTranslation(tower.body.Position);

            tower.body.IsDisposable = false;
            tower.body.BoundingBoxSize = new Vector3(600 / 10, 100 / 10, 600 / 10);

            LoadEffect(tower.body.Model, ref tower.World, ref tower.sceneObject);
            tower.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;

            return tower;
        }

        /// <summary>
        /// Builds a bridge tower like CreateTower, but from bridgeTowerModel. It starts hidden, has
        /// isBought false, and is stored in the bridgeTower field.
        /// </summary>
        public Tower CreateBridgeTower(Vector3 pos)
        {
            bridgeTower = new Tower();
            bridgeTower.body = new GameObject(ref bridgeTowerModel, pos, BoundingBoxTypes.BoundingBox);

            bridgeTower.body.SetBoundaryPoints(new Vector3(-1 * moveScale, -1 * moveScale, -100), new Vector3(moveScale, moveScale, -100));

            bridgeTower.body.Scale = new Vector3(1, 1, 1);
            bridgeTower.body.EulerRotation = new Vector3(0, 0, 0);

            bridgeTower.moveTower = false;
            bridgeTower.jumpDirection = Direction.Right;
            bridgeTower.isBought = false;

            bridgeTower.World = Matrix.CreateRotationY(bridgeTower.body.EulerRotation.Y) * Matrix.CreateRotationX(bridgeTower.body.EulerRotation.X) * Matrix.CreateRotationZ(bridgeTower.body.EulerRotation.Z) * Matrix.CreateScale(bridgeTower.body.Scale) * Matrix.CreateTranslation(bridgeTower.body.Position);

            bridgeTower.body.IsDisposable = false;
            bridgeTower.body.BoundingBoxSize = new Vector3(600 / 10, 100 / 10, 600 / 10);

            LoadEffect(bridgeTower.body.Model, ref bridgeTower.World, ref bridgeTower.sceneObject);
            bridgeTower.sceneObject.Visibility = ObjectVisibility.None;

            return bridgeTower;
        }

        /// <summary>
        /// Appends 13 old slabs to lstUpSlabs, stepping backwards: slab i sits at baseUpVector - i
        /// * slabPosOffSet, so slab 0 is at the base and slab 12 is twelve offsets away. Each slab
        /// draws its own glass model. The list is not cleared, so a second call appends another 13.
        /// </summary>
        public void CreateUpSlabs()
        {
            for (int i = 0; i < 13; i++)
            {
                // The random value goes straight into oldGlassModels, so the bounds given here
                // must keep it inside that array.
                glassModelSelect = RandomVarClass.GetRandomInt(0, 4);
                SceneEnv.lstUpSlabs.Add(CreateOldSlab(baseUpVector - (i * slabPosOffSet), glassModelSelect));
            }
        }

        /// <summary>
        /// Appends 5 quarter-turned side slabs to lstUpSideSlabs1 at baseUpSide1Vector + i *
        /// baseUpSide1IncrVec. The glass index is drawn with an upper bound of 3, where the
        /// straight slabs use 4.
        /// </summary>
        public void CreateUpSlideSlabs1()
        {
            for (int i = 0; i < 5; i++)
            {
                glassModelSelect = RandomVarClass.GetRandomInt(0, 3);
                SceneEnv.lstUpSideSlabs1.Add(CreateOldSideSlab(baseUpSide1Vector + (i * baseUpSide1IncrVec), glassModelSelect));
            }
        }

        /// <summary>
        /// Same as CreateUpSlideSlabs1, with 4 side slabs stepping forwards from baseUpSide2Vector
        /// into lstUpSideSlabs2.
        /// </summary>
        public void CreateUpSlideSlabs2()
        {
            for (int i = 0; i < 4; i++)
            {
                glassModelSelect = RandomVarClass.GetRandomInt(0, 3);
                SceneEnv.lstUpSideSlabs2.Add(CreateOldSideSlab(baseUpSide2Vector + (i * baseUpSide2IncrVec), glassModelSelect));
            }
        }

        /// <summary>
        /// Two side slabs into lstUpSideSlabs3. This row steps by subtracting baseUpSide3IncrVec,
        /// and its glass index uses bound 4 like the straight slabs.
        /// </summary>
        public void CreateUpSlideSlabs3()
        {
            for (int i = 0; i < 2; i++)
            {
                glassModelSelect = RandomVarClass.GetRandomInt(0, 4);
                SceneEnv.lstUpSideSlabs3.Add(CreateOldSideSlab(baseUpSide3Vector - (i * baseUpSide3IncrVec), glassModelSelect));
            }
        }

        /// <summary>
        /// Appends nine straight old slabs at x = 150 and y = 1000, with z falling by 100 from 375
        /// to -425. Each slab draws its own glass model. The positions are written out call by call
        /// rather than built from base and offset fields.
        /// </summary>
        public void CreateUpSlideSlabsExt()
        {
            glassModelSelect = RandomVarClass.GetRandomInt(0, 4);
            SceneEnv.lstUpSideSlabsExt.Add(CreateOldSlab(new Vector3(150, 1000, 375), glassModelSelect));

            glassModelSelect = RandomVarClass.GetRandomInt(0, 4);
            SceneEnv.lstUpSideSlabsExt.Add(CreateOldSlab(new Vector3(150, 1000, 275), glassModelSelect));

            glassModelSelect = RandomVarClass.GetRandomInt(0, 4);
            SceneEnv.lstUpSideSlabsExt.Add(CreateOldSlab(new Vector3(150, 1000, 175), glassModelSelect));

            glassModelSelect = RandomVarClass.GetRandomInt(0, 4);
            SceneEnv.lstUpSideSlabsExt.Add(CreateOldSlab(new Vector3(150, 1000, 75), glassModelSelect));

            glassModelSelect = RandomVarClass.GetRandomInt(0, 4);
            SceneEnv.lstUpSideSlabsExt.Add(CreateOldSlab(new Vector3(150, 1000, -25), glassModelSelect));

            glassModelSelect = RandomVarClass.GetRandomInt(0, 4);
            SceneEnv.lstUpSideSlabsExt.Add(CreateOldSlab(new Vector3(150, 1000, -125), glassModelSelect));

            glassModelSelect = RandomVarClass.GetRandomInt(0, 4);
            SceneEnv.lstUpSideSlabsExt.Add(CreateOldSlab(new Vector3(150, 1000, -225), glassModelSelect));

            glassModelSelect = RandomVarClass.GetRandomInt(0, 4);
            SceneEnv.lstUpSideSlabsExt.Add(CreateOldSlab(new Vector3(150, 1000, -325), glassModelSelect));

            glassModelSelect = RandomVarClass.GetRandomInt(0, 4);
            SceneEnv.lstUpSideSlabsExt.Add(CreateOldSlab(new Vector3(150, 1000, -425), glassModelSelect));
        }

        /// <summary>
        /// Appends 21 old slabs to lstDownSlabs. Unlike the up row, this one steps forwards with
        /// the same spacing: slab i sits at baseDownVector + i * slabPosOffSet.
        /// </summary>
        public void CreateDownSlabs()
        {
            for (int i = 0; i < 21; i++)
            {
                glassModelSelect = RandomVarClass.GetRandomInt(0, 4);
                SceneEnv.lstDownSlabs.Add(CreateOldSlab(baseDownVector + (i * slabPosOffSet), glassModelSelect));
            }
        }

        /// <summary>
        /// Five quarter-turned side slabs stepping forwards from baseDownSide1Vector by
        /// baseDownSide1IncrVec, with glass bound 3.
        /// </summary>
        public void CreateDownSlideSlabs1()
        {
            for (int i = 0; i < 5; i++)
            {
                glassModelSelect = RandomVarClass.GetRandomInt(0, 3);
                SceneEnv.lstDownSideSlabs1.Add(CreateOldSideSlab(baseDownSide1Vector + (i * baseDownSide1IncrVec), glassModelSelect));
            }
        }

        /// <summary>
        /// Four side slabs stepping forwards from baseDownSide2Vector into lstDownSideSlabs2, with
        /// glass bound 3.
        /// </summary>
        public void CreateDownSlideSlabs2()
        {

            for (int i = 0; i < 4; i++)
            {
                glassModelSelect = RandomVarClass.GetRandomInt(0, 3);
                SceneEnv.lstDownSideSlabs2.Add(CreateOldSideSlab(baseDownSide2Vector + (i * baseDownSide2IncrVec), glassModelSelect));
            }
        }

        /// <summary>
        /// Two side slabs stepping forwards from baseDownSide3Vector, with glass bound 3, where the
        /// matching up row uses 4.
        /// </summary>
        public void CreateDownSlideSlabs3()
        {

            for (int i = 0; i < 2; i++)
            {
                glassModelSelect = RandomVarClass.GetRandomInt(0, 3);

                SceneEnv.lstDownSideSlabs3.Add(CreateOldSideSlab(baseDownSide3Vector + (i * baseDownSide3IncrVec), glassModelSelect));
            }
        }

        /// <summary>
        /// Six straight, unrotated old slabs into lstDownSideSlabs2Ext, at
        /// baseDownSide2ExtendVector + i * baseDownSide2ExtendVecIncr, with glass bound 4.
        /// </summary>
        public void CreateDownSlideSlabs2Extension()
        {

            for (int i = 0; i < 6; i++)
            {
                glassModelSelect = RandomVarClass.GetRandomInt(0, 4);
                SceneEnv.lstDownSideSlabs2Ext.Add(CreateOldSlab(baseDownSide2ExtendVector + (i * baseDownSide2ExtendVecIncr), glassModelSelect));
            }
        }

        /// <summary>
        /// Eight hidden small bridges stepping backwards: piece i sits at baseUpSBVector - i *
        /// baseUpSBOffset.
        /// </summary>
        public void CreateUpSmallBridges()
        {
            for (int i = 0; i < 8; i++)
            {
                SceneEnv.lstUpSmallBridges.Add(CreateSmallBridge(baseUpSBVector - (i * baseUpSBOffset)));
            }
        }

        /// <summary>
        /// Six hidden long bridges stepping forwards: piece i sits at downLongBridgeBaseVec + i *
        /// downLongBridgeOffset.
        /// </summary>
        public void CreateDownLongBridges()
        {
            for (int i = 0; i < 6; i++)
            {
                SceneEnv.lstDownLongBridges.Add(CreateLongBridge(downLongBridgeBaseVec + (i * downLongBridgeOffset)));
            }
        }

        /// <summary>
        /// Places 14 pillars stepping backwards from baseUpPillarVector by slabPosOffSet, the same
        /// spacing the up slabs use, then hides one of them.
        /// </summary>
        public void CreateUpPillars()
        {

            for (int i = 0; i < 14; i++)
            {
                SceneEnv.lstUpPillars.Add(CreatePillar(baseUpPillarVector - (i * slabPosOffSet)));
            }

            // Index 12 is the thirteenth pillar of this call only if the list was empty
            // beforehand. With fewer than 13 entries in the list, the indexer throws
            // ArgumentOutOfRangeException.
            SceneEnv.lstUpPillars[12].sceneObject.Visibility = ObjectVisibility.None;
        }

        /// <summary>
        /// Places 21 pillars stepping forwards from baseDownPillarVector by slabPosOffSet, matching
        /// the 21 down slabs, then hides one of them.
        /// </summary>
        public void CreateDownPillars()
        {
            for (int i = 0; i < 21; i++)
            {
                SceneEnv.lstDownPillars.Add(CreatePillar(baseDownPillarVector + (i * slabPosOffSet)));
            }

            // As in CreateUpPillars, index 15 names this call's sixteenth pillar only when the
            // list started empty.
            SceneEnv.lstDownPillars[15].sceneObject.Visibility = ObjectVisibility.None;
        }

        /// <summary>
        /// Six visible towers stepping backwards: tower i sits at baseUpTowerVector - i *
        /// baseUpTowerOffset.
        /// </summary>
        public void CreateUpTowers()
        {
            for (int i = 0; i < 6; i++)
            {
                SceneEnv.lstUpTowers.Add(CreateTower(baseUpTowerVector - (i * baseUpTowerOffset)));
            }

        }

        /// <summary>
        /// Ten visible towers stepping forwards: tower i sits at baseDownTowerVector + i *
        /// baseDownTowerOffset.
        /// </summary>
        public void CreateDownTowers()
        {
            for (int i = 0; i < 10; i++)
            {
                SceneEnv.lstDownTowers.Add(CreateTower(baseDownTowerVector + (i * baseDownTowerOffset)));
            }
        }

        /// <summary>
        /// Five hidden bridge towers at x = 0 and y = 998, with z falling by 250 from 800 to -200.
        /// Each call leaves bridgeTower pointing at the last one, at z = -200.
        /// </summary>
        public void CreateAllBridgeTowers()
        {
             SceneEnv.lstBridgeTowers.Add(CreateBridgeTower(new Vector3(0, 998, 800)));
             SceneEnv.lstBridgeTowers.Add(CreateBridgeTower(new Vector3(0, 998, 550)));
             SceneEnv.lstBridgeTowers.Add(CreateBridgeTower(new Vector3(0, 998, 300)));
             SceneEnv.lstBridgeTowers.Add(CreateBridgeTower(new Vector3(0, 998, 50)));
             SceneEnv.lstBridgeTowers.Add(CreateBridgeTower(new Vector3(0, 998, -200)));

        }

        #endregion 

        #region audio

        /// <summary>
        /// Creates a Sound on Engine.BackgroundScreen whose background track loops and may play
        /// together with other sounds, and marks it non-disposable. Every property is set before
        /// the object is assigned to Engine.GameSound, so it is fully configured when handed over.
        /// </summary>
        private void LoadAudio()
        {
            gameAudio = new Sound("GameAudio", Engine.BackgroundScreen);
            gameAudio.Name = "GameAudio";

            gameAudio.BackGroundSound = @"Audio/BackgroundMusic/Nerves";
            gameAudio.PlayBackgroundInLoop = true;
            gameAudio.PlaySimultaniously = true;
            gameAudio.IsDisposable = false;
            Engine.GameSound = gameAudio;
        }

        #endregion 
     
        #region XML

        private void LoadHowToPlayXML()
        {



        } 
           
        #endregion 

    }
}
