/*
 * Loads the level's models, textures, effects and particle systems through Engine.Content and
 * LoadAssets builds scene objects from them, storing the results in SceneEnv, in Player's lists
 * and in fields of this game class. Most placed objects follow the same steps: create a holder,
 * wrap the model in a GameObject, set boundary points, rotation, scale and box size, build the
 * World matrix, then call LoadEffect to get its sceneObject and set that object's visibility.
 * Enemies are the exception and are submitted straight to sceneInterface.ObjectManager. The
 * sections depend on each other in order: shelters reuse shelterModel from the slab section, guns
 * point at the Aim objects made before them, and the shop section configures the very gun objects
 * built above. Fields such as player, sceneInterface, minPos, maxPos, moveScale, worldScale,
 * level1 and the SceneEnv avatar vectors and bounding box parameters must already hold values when
 * LoadAssets runs.
 */
using Microsoft.Xna.Framework;

using Microsoft.Xna.Framework.Audio;

using Microsoft.Xna.Framework.Content;

using Microsoft.Xna.Framework.GamerServices;

using Microsoft.Xna.Framework.Graphics;

using Microsoft.Xna.Framework.Input;

using Microsoft.Xna.Framework.Media;



using SynapseGaming.LightingSystem.Core;

using SynapseGaming.LightingSystem.Effects;

using SynapseGaming.LightingSystem.Effects.Techniques;

using SynapseGaming.LightingSystem.Rendering;



using YEngine;

using DPSF;

using DPSF.ParticleSystems;



using SgUtils = SynapseGaming.LightingSystem.Editor.SgUtils;

using Microsoft.Xna.Framework.Net;

using SgMotion;



namespace CanyonViaduct

{
    public partial class TemplateGame : Game

    {
        #region Load Assets
        /// <summary>
        /// Builds the whole scene in one pass with no return value; every result is written into
        /// SceneEnv, Player, the shop list or fields of this class. Any load failure from
        /// Engine.Content or LoadEffect is not caught here, so it leaves the scene partly built.
        /// </summary>
        public void LoadAssets()
        {
            
            #region terrain
            // Terrain is built first. It sits at the origin, and its world matrix is built from
            // the body's values before Scale and BoundingBoxSize are assigned.
            SceneEnv.terrain = new SunburnObject();
            Model tempModel = Engine.Content.Load<Model>("" + "Content/Models/Terrain/gc_terrain_v007");
            // GameObject takes the model by ref and uses an axis-aligned bounding box type.
            SceneEnv.terrain.body = new GameObject(ref tempModel, Vector3.Zero, BoundingBoxTypes.AABB);
            SceneEnv.terrain.body.SetBoundaryPoints(new Vector3(-100.0f, -100.0f, -100.0f), new Vector3(moveScale, moveScale, -100.0f));
            // XNA matrices act on row vectors, so this product applies the Y rotation first, then
            // X, then Z, then the scale, then the translation. Matrix is a value type, so World
            // holds the values of this moment; the Scale assigned on the next line does not feed
            // into it unless World is rebuilt.
            SceneEnv.terrain.World = Matrix.CreateRotationY(SceneEnv.terrain.body.EulerRotation.Y) * Matrix.CreateRotationX(SceneEnv.terrain.body.EulerRotation.X) * Matrix.CreateRotationZ(SceneEnv.terrain.body.EulerRotation.Z) * Matrix.CreateScale(SceneEnv.terrain.body.Scale) * Matrix.CreateTranslation(SceneEnv.terrain.body.Position);
            SceneEnv.terrain.body.Scale = new Vector3(1f, 1, 1);
            // Box size in world units: 5000 wide, 2000 high and 4400 deep.
            SceneEnv.terrain.body.BoundingBoxSize = new Vector3(5000f, 2000f, 4400f);
            SceneEnv.terrain.body.IsDisposable = false;
            // LoadEffect receives World and sceneObject by ref. The next line reads
            // sceneObject.Visibility, so that call is relied on to assign sceneObject.
            LoadEffect(SceneEnv.terrain.body.Model, ref SceneEnv.terrain.World, ref SceneEnv.terrain.sceneObject);
            SceneEnv.terrain.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
            #endregion


            #region slabs

            // These models are only stored in fields here and are not placed. slabmodel and
            // oldSlabModel load the same asset path.
            slabmodel = Engine.Content.Load<Model>("Content/Models/slab/slab_fencing_v001");
            Glassmodel = Engine.Content.Load<Model>("Content/Models/slab/slab_glass_v001");
            oldSlabModel = Engine.Content.Load<Model>("Content/Models/slab/slab_fencing_v001");

            // Fixed four-slot array; index i holds the i-th path below, so adding a model means
            // growing the array size too.
            oldGlassModels = new Model[4];
            oldGlassModels[0] = Engine.Content.Load<Model>("Content/Models/OldSlab/con_slab44");
            oldGlassModels[1] = Engine.Content.Load<Model>("Content/Models/OldSlab/con_slab55");
            oldGlassModels[2] = Engine.Content.Load<Model>("Content/Models/OldSlab/con_slab66");
            oldGlassModels[3] = Engine.Content.Load<Model>("Content/Models/OldSlab/con_slab77");

            pillarModel = Engine.Content.Load<Model>("Content/Models/Pillar/connecting_wall");
            towerModel = Engine.Content.Load<Model>("Content/Models/Tower/tower");
            bridgeTowerModel = Engine.Content.Load<Model>("Content/Models/BridgeTower/bridge_support_v001");

            // shelterModel must be loaded here, before the Shelter section, because all three
            // shelters pass this same field by ref.
            smallBridgeModel = Engine.Content.Load<Model>("Content/Models/Bridges/bridge_50");
            longBridgeModel = Engine.Content.Load<Model>("Content/Models/Bridges/bridge_100");
            shelterModel = Engine.Content.Load<Model>("Content/Models/Shelter/fencing_model_1");
            #endregion

            #region Enemies
            // One skinned model is loaded once and shared by every enemy's AnimationGO.
            SkinnedModel enemyModel = Engine.Content.Load<SkinnedModel>("" + "Content/Models/Zombs/redindian_animations_v001");
            // The count comes from SceneEnv.totalEnemiesAlive. If it is zero or negative the loop
            // body never runs and lstEnemies gets no entries from here.
            for (int i = 0; i < SceneEnv.totalEnemiesAlive; i++)
            {
                // Each enemy keeps a reference to the same player object.
                Enemy enemy = new Enemy()
                {
                    player = player,
                    body = new AnimationGO(enemyModel)
                    {
                        scale = new Vector3(1.0f, 1.0f, 1.0f),
                    }
                };
                // Both vectors handed to GetRandomVector3 share X 500 and Y 1000 and differ only
                // in Z: 500 + 290 = 790 against 500 + 90 = 590.
                enemy.body.position = RandomVarClass.GetRandomVector3(new Vector3(500.0f, 1000.0f, 500.0f + 290.0f), new Vector3(500.0f, 1000.0f, 500.0f + 90.0f));

                // Enemies skip LoadEffect. Their AnimationSceneObject goes straight to the scene's
                // object manager, and its World is set on the lines after the submit.
                sceneInterface.ObjectManager.Submit(enemy.body.AnimationSceneObject);

                enemy.body.BoundingBoxSize = new Vector3(7.0f, 18.0f, 7.0f);               
                // This product rotates in X, Y, Z order, while the other objects in this method
                // use Y, X, Z. Both agree when rotations are zero, but they differ once two axes
                // are non-zero.
                enemy.body.AnimationSceneObject.World = Matrix.CreateRotationX(enemy.body.Rotation.X) * Matrix.CreateRotationY(enemy.body.Rotation.Y) * Matrix.CreateRotationZ(enemy.body.Rotation.Z) * Matrix.CreateScale(enemy.body.scale) * Matrix.CreateTranslation(enemy.body.position);

                // Only enemies added to SceneEnv.lstEnemies are reachable after this method,
                // because the local enemy variable goes out of scope.
                SceneEnv.lstEnemies.Add(enemy);
            }
            #endregion






            #region Aim
            // Aim is later assigned to the missile launcher as its Aim.
            SceneEnv.Aim = new SunburnObject();
            Model Aim = Engine.Content.Load<Model>("" + "Content/Models/Aim/minigun_aim");

            // The spawn point (28, 1200, 828) is used for both Aim objects and for all four guns
            // below.
            SceneEnv.Aim.body = new GameObject(ref Aim, new Vector3(28.0f, 1200.0f, 500.0f + 328f), BoundingBoxTypes.AABB);
            SceneEnv.Aim.body.SetBoundaryPoints(new Vector3(-100.0f, -100.0f, -100.0f), new Vector3(moveScale, moveScale, -100.0f));
            SceneEnv.Aim.body.EulerRotation = new Vector3(-0.51f, 3.08f, 0);
            SceneEnv.Aim.body.Scale = new Vector3(1f, 1, 1);
            SceneEnv.Aim.body.IsDisposable = false;
            SceneEnv.Aim.inverseWorld = true;
            SceneEnv.Aim.World = Matrix.CreateRotationY(SceneEnv.Aim.body.EulerRotation.Y) * Matrix.CreateRotationX(SceneEnv.Aim.body.EulerRotation.X) * Matrix.CreateRotationZ(SceneEnv.Aim.body.EulerRotation.Z) * Matrix.CreateScale(SceneEnv.Aim.body.Scale) * Matrix.CreateTranslation(SceneEnv.Aim.body.Position);
            LoadEffect(SceneEnv.Aim.body.Model, ref SceneEnv.Aim.World, ref SceneEnv.Aim.sceneObject);
            SceneEnv.Aim.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
            #endregion







            #region Aim1
            // Built the same way as Aim but from a different model. Further down it becomes the
            // machine gun's Aim.
            SceneEnv.Aim1 = new SunburnObject();
            Model Aim1 = Engine.Content.Load<Model>("" + "Content/Models/Aim1/aim_v002");

            SceneEnv.Aim1.body = new GameObject(ref Aim1, new Vector3(28.0f, 1200.0f, 500.0f + 328f), BoundingBoxTypes.AABB);
            SceneEnv.Aim1.body.SetBoundaryPoints(new Vector3(-100.0f, -100.0f, -100.0f), new Vector3(moveScale, moveScale, -100.0f));
            SceneEnv.Aim1.body.EulerRotation = new Vector3(-0.51f, 3.08f, 0);
            SceneEnv.Aim1.body.Scale = new Vector3(1f, 1, 1);
            SceneEnv.Aim1.body.IsDisposable = false;
            SceneEnv.Aim1.inverseWorld = true;
            SceneEnv.Aim1.World = Matrix.CreateRotationY(SceneEnv.Aim1.body.EulerRotation.Y) * Matrix.CreateRotationX(SceneEnv.Aim1.body.EulerRotation.X) * Matrix.CreateRotationZ(SceneEnv.Aim1.body.EulerRotation.Z) * Matrix.CreateScale(SceneEnv.Aim1.body.Scale) * Matrix.CreateTranslation(SceneEnv.Aim1.body.Position);
            LoadEffect(SceneEnv.Aim1.body.Model, ref SceneEnv.Aim1.World, ref SceneEnv.Aim1.sceneObject);
            SceneEnv.Aim1.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
            #endregion



            #region Shelter
            // The three shelters share one Model instance and each one is placed 3 units below its
            // avatar vector in SceneEnv.
            SceneEnv.shelter1 = new SunburnObject();
            SceneEnv.shelter1.body = new GameObject(ref shelterModel, SceneEnv.avatarFDVec - new Vector3(0,3,0), BoundingBoxTypes.AABB);
            SceneEnv.shelter1.body.SetBoundaryPoints(new Vector3(-100.0f, -100.0f, -100.0f), new Vector3(moveScale, moveScale, -100.0f));
            SceneEnv.shelter1.body.EulerRotation = new Vector3(0.0f, 0.0f, 0);
            SceneEnv.shelter1.body.Scale = new Vector3(1, 1, 1);
            SceneEnv.shelter1.body.IsDisposable = false;
            SceneEnv.shelter1.inverseWorld = true;
            // A Y size of 0 gives a flat 50 by 50 footprint box.
            SceneEnv.shelter1.body.BoundingBoxSize = new Vector3(50,0, 50);
            SceneEnv.shelter1.World = Matrix.CreateRotationY(SceneEnv.shelter1.body.EulerRotation.Y) * Matrix.CreateRotationX(SceneEnv.shelter1.body.EulerRotation.X) * Matrix.CreateRotationZ(SceneEnv.shelter1.body.EulerRotation.Z) * Matrix.CreateScale(SceneEnv.shelter1.body.Scale) * Matrix.CreateTranslation(SceneEnv.shelter1.body.Position);
            LoadEffect(SceneEnv.shelter1.body.Model, ref SceneEnv.shelter1.World, ref SceneEnv.shelter1.sceneObject);
            SceneEnv.shelter1.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;



            // Second shelter, placed under avatarOneFDVec with the same settings.
            SceneEnv.shelter2 = new SunburnObject();
            SceneEnv.shelter2.body = new GameObject(ref shelterModel, SceneEnv.avatarOneFDVec - new Vector3(0, 3, 0), BoundingBoxTypes.AABB);
            SceneEnv.shelter2.body.SetBoundaryPoints(new Vector3(-100.0f, -100.0f, -100.0f), new Vector3(moveScale, moveScale, -100.0f));
            SceneEnv.shelter2.body.EulerRotation = new Vector3(0.0f, 0.0f, 0);
            SceneEnv.shelter2.body.Scale = new Vector3(1, 1, 1);
            SceneEnv.shelter2.body.IsDisposable = false;
            SceneEnv.shelter2.inverseWorld = true;
            SceneEnv.shelter2.body.BoundingBoxSize = new Vector3(50,0, 50);
            SceneEnv.shelter2.World = Matrix.CreateRotationY(SceneEnv.shelter2.body.EulerRotation.Y) * Matrix.CreateRotationX(SceneEnv.shelter2.body.EulerRotation.X) * Matrix.CreateRotationZ(SceneEnv.shelter2.body.EulerRotation.Z) * Matrix.CreateScale(SceneEnv.shelter2.body.Scale) * Matrix.CreateTranslation(SceneEnv.shelter2.body.Position);
            LoadEffect(SceneEnv.shelter2.body.Model, ref SceneEnv.shelter2.World, ref SceneEnv.shelter2.sceneObject);
            SceneEnv.shelter2.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;




            // Third shelter, placed under avatarTwoFDVec with the same settings.
            SceneEnv.shelter3 = new SunburnObject();
            SceneEnv.shelter3.body = new GameObject(ref shelterModel, SceneEnv.avatarTwoFDVec - new Vector3(0, 3, 0), BoundingBoxTypes.AABB);
            SceneEnv.shelter3.body.SetBoundaryPoints(new Vector3(-100.0f, -100.0f, -100.0f), new Vector3(moveScale, moveScale, -100.0f));
            SceneEnv.shelter3.body.EulerRotation = new Vector3(0.0f, 0.0f, 0);
            SceneEnv.shelter3.body.Scale = new Vector3(1, 1, 1);
            SceneEnv.shelter3.body.IsDisposable = false;
            SceneEnv.shelter3.inverseWorld = true;
            SceneEnv.shelter3.body.BoundingBoxSize = new Vector3(50,0, 50);
            SceneEnv.shelter3.World = Matrix.CreateRotationY(SceneEnv.shelter3.body.EulerRotation.Y) * Matrix.CreateRotationX(SceneEnv.shelter3.body.EulerRotation.X) * Matrix.CreateRotationZ(SceneEnv.shelter3.body.EulerRotation.Z) * Matrix.CreateScale(SceneEnv.shelter3.body.Scale) * Matrix.CreateTranslation(SceneEnv.shelter3.body.Position);
            LoadEffect(SceneEnv.shelter3.body.Model, ref SceneEnv.shelter3.World, ref SceneEnv.shelter3.sceneObject);
            SceneEnv.shelter3.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;

            #endregion





            #region MachineGun
            // Machine gun: not automatic, with a bullet speed of 10, which is the lowest here
            // except the missile launcher's 5.
            SceneEnv.machineGun = new Gun();
            Model machineGunModel = Engine.Content.Load<Model>("Content/Models/Guns/MachineGun/zs_snippergun3_v004");

            SceneEnv.machineGun.body = new GameObject(ref machineGunModel, new Vector3(28.0f, 1200.0f, 500.0f + 328f), BoundingBoxTypes.AABB);
            SceneEnv.machineGun.body.SetBoundaryPoints(new Vector3(-100.0f, -100.0f, -100.0f), new Vector3(moveScale, moveScale, -100.0f));
            SceneEnv.machineGun.body.EulerRotation = new Vector3(-0.51f, 3.08f, 0);
            SceneEnv.machineGun.body.Scale = new Vector3(1, 1, 1);
            SceneEnv.machineGun.body.IsDisposable = false;
            SceneEnv.machineGun.inverseWorld = true;
            SceneEnv.machineGun.isAutomatic = false;
            SceneEnv.machineGun.bulletSpeed = 10.0f;
            SceneEnv.machineGun.World = Matrix.CreateRotationY(SceneEnv.machineGun.body.EulerRotation.Y) * Matrix.CreateRotationX(SceneEnv.machineGun.body.EulerRotation.X) * Matrix.CreateRotationZ(SceneEnv.machineGun.body.EulerRotation.Z) * Matrix.CreateScale(SceneEnv.machineGun.body.Scale) * Matrix.CreateTranslation(SceneEnv.machineGun.body.Position);
            LoadEffect(SceneEnv.machineGun.body.Model, ref SceneEnv.machineGun.World, ref SceneEnv.machineGun.sceneObject);

            // This one bullet model is shared by the 20 regular bullets and the 5 shield bullets
            // below.
            Model bulletModel = Engine.Content.Load<Model>("Content/Models/Guns/Bullet/bulletshell_2");
            // The pool is built up front. Each bullet starts at Vector3.Zero with scale 1.5 and a
            // 4 by 4 by 4 box, and its World is built from those starting values.
            for (int i = 0; i < 20; i++)
            {
                Bullet bullet = new Bullet();
                bullet.body = new GameObject(ref bulletModel, Vector3.Zero, BoundingBoxTypes.AABB);
                bullet.body.SetBoundaryPoints(minPos, maxPos);
                bullet.body.IsDisposable = false;
                bullet.body.Scale = new Vector3(1.5f, 1.5f, 1.5f);
                bullet.body.BoundingBoxSize = new Vector3(4.0f, 4.0f, 4.0f);
                bullet.World = Matrix.CreateRotationY(bullet.body.EulerRotation.Y) * Matrix.CreateRotationX(bullet.body.EulerRotation.X) * Matrix.CreateRotationZ(bullet.body.EulerRotation.Z) * Matrix.CreateScale(bullet.body.Scale) * Matrix.CreateTranslation(bullet.body.Position);
                // Each bullet gets a default Ray, with zero position and direction, until code
                // that fires it sets one.
                bullet.bulletRay = new Ray();
                LoadEffect(bullet.body.Model, ref bullet.World, ref bullet.sceneObject);
                SceneEnv.machineGun.lstbullet.Add(bullet);

            }
            // A separate set of five bullets at scale 3 goes into lstShieldBullets rather than
            // lstbullet.
            for (int i = 0; i < 5; i++)
            {
                Bullet bullet = new Bullet();
                bullet.body = new GameObject(ref bulletModel, Vector3.Zero, BoundingBoxTypes.AABB);
                bullet.body.SetBoundaryPoints(minPos, maxPos);
                bullet.body.IsDisposable = false;
                bullet.body.Scale = new Vector3(3f, 3, 3);
                bullet.body.BoundingBoxSize = new Vector3(4.0f, 4.0f, 4.0f);
                bullet.World = Matrix.CreateRotationY(bullet.body.EulerRotation.Y) * Matrix.CreateRotationX(bullet.body.EulerRotation.X) * Matrix.CreateRotationZ(bullet.body.EulerRotation.Z) * Matrix.CreateScale(bullet.body.Scale) * Matrix.CreateTranslation(bullet.body.Position);
                bullet.bulletRay = new Ray();
                LoadEffect(bullet.body.Model, ref bullet.World, ref bullet.sceneObject);
                SceneEnv.machineGun.lstShieldBullets.Add(bullet);

            }

            SceneEnv.machineGun.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
            // The machine gun becomes the starting current gun, with Aim1 as its aim. Its Name is
            // assigned again with the same value in the shop section.
            Player.currentGun = SceneEnv.machineGun;
            Player.currentGun.Aim = SceneEnv.Aim1;
            Player.currentGun.Name = "MachineGun";

           


            #endregion

            #region TurretGun
            // Turret: automatic, fires at an interval taken from worldScale, bullet speed 50, and
            // its model starts hidden.
            SceneEnv.turrentGun = new Gun();
            Model turrentGunModel = Engine.Content.Load<Model>("Content/Models/Guns/MachineGun/zs_snippergun3_v004");

            SceneEnv.turrentGun.body = new GameObject(ref turrentGunModel, new Vector3(28.0f, 1200.0f, 500.0f + 328f), BoundingBoxTypes.AABB);
            SceneEnv.turrentGun.body.SetBoundaryPoints(new Vector3(-100.0f, -100.0f, -100.0f), new Vector3(moveScale, moveScale, -100.0f));
            SceneEnv.turrentGun.body.EulerRotation = new Vector3(-0.51f, 3.08f, 0);
            SceneEnv.turrentGun.body.Scale = new Vector3(1, 1, 1);
            SceneEnv.turrentGun.body.IsDisposable = false;
            SceneEnv.turrentGun.inverseWorld = true;
            SceneEnv.turrentGun.isAutomatic = true;
            SceneEnv.turrentGun.fireInterVal = worldScale;
            SceneEnv.turrentGun.bulletSpeed = 50.0f;
            SceneEnv.turrentGun.World = Matrix.CreateRotationY(SceneEnv.turrentGun.body.EulerRotation.Y) * Matrix.CreateRotationX(SceneEnv.turrentGun.body.EulerRotation.X) * Matrix.CreateRotationZ(SceneEnv.turrentGun.body.EulerRotation.Z) * Matrix.CreateScale(SceneEnv.turrentGun.body.Scale) * Matrix.CreateTranslation(SceneEnv.turrentGun.body.Position);
            LoadEffect(SceneEnv.turrentGun.body.Model, ref SceneEnv.turrentGun.World, ref SceneEnv.turrentGun.sceneObject);


            // The same asset path as bulletModel above.
            Model bulletModelTurret = Engine.Content.Load<Model>("Content/Models/Guns/Bullet/bulletshell_2");
            for (int i = 0; i < 20; i++)
            {
                Bullet bullet = new Bullet();
                bullet.body = new GameObject(ref bulletModelTurret, Vector3.Zero, BoundingBoxTypes.AABB);
                bullet.body.SetBoundaryPoints(minPos, maxPos);
                bullet.body.IsDisposable = false;
                bullet.body.Scale = new Vector3(3, 3, 3);
                // A smaller collision box than the machine gun's bullets (2 by 1 by 2 against 4 by
                // 4 by 4), although the scale is larger.
                bullet.body.BoundingBoxSize = new Vector3(2, 1, 2);
                bullet.World = Matrix.CreateRotationY(bullet.body.EulerRotation.Y) * Matrix.CreateRotationX(bullet.body.EulerRotation.X) * Matrix.CreateRotationZ(bullet.body.EulerRotation.Z) * Matrix.CreateScale(bullet.body.Scale) * Matrix.CreateTranslation(bullet.body.Position);
                bullet.bulletRay = new Ray();
                LoadEffect(bullet.body.Model, ref bullet.World, ref bullet.sceneObject);
                SceneEnv.turrentGun.lstbullet.Add(bullet);

            }

            // Visibility None hides the turret model until code elsewhere changes it.
            SceneEnv.turrentGun.sceneObject.Visibility = ObjectVisibility.None;
            #endregion            

            #region MissileLancher
            // Missile launcher: not automatic, with a bullet speed of 5.
            SceneEnv.missileLancher = new Gun();
            Model missileLancherModel = Engine.Content.Load<Model>("Content/Models/Guns/RocketLauncher/aa_rocket_lancher");

            SceneEnv.missileLancher.body = new GameObject(ref missileLancherModel, new Vector3(28.0f, 1200.0f, 500.0f + 328f), BoundingBoxTypes.AABB);
            SceneEnv.missileLancher.body.SetBoundaryPoints(new Vector3(-100.0f, -100.0f, -100.0f), new Vector3(moveScale, moveScale, -100.0f));
            SceneEnv.missileLancher.body.EulerRotation = new Vector3(-0.51f, 3.08f, 0);
            SceneEnv.missileLancher.body.Scale = new Vector3(1, 1, 1);
            SceneEnv.missileLancher.body.IsDisposable = false;
            SceneEnv.missileLancher.inverseWorld = true;
            SceneEnv.missileLancher.isAutomatic = false;
            SceneEnv.missileLancher.bulletSpeed = 5.0f;
            SceneEnv.missileLancher.World = Matrix.CreateRotationY(SceneEnv.missileLancher.body.EulerRotation.Y) * Matrix.CreateRotationX(SceneEnv.missileLancher.body.EulerRotation.X) * Matrix.CreateRotationZ(SceneEnv.missileLancher.body.EulerRotation.Z) * Matrix.CreateScale(SceneEnv.missileLancher.body.Scale) * Matrix.CreateTranslation(SceneEnv.missileLancher.body.Position);
            LoadEffect(SceneEnv.missileLancher.body.Model, ref SceneEnv.missileLancher.World, ref SceneEnv.missileLancher.sceneObject);

            Model rocketBulletModel = Engine.Content.Load<Model>("Content/Models/Guns/RocketLauncher/aa_missile");

            for (int i = 0; i < 20; i++)
            {
                Bullet bullet = new Bullet();
                bullet.body = new GameObject(ref rocketBulletModel, Vector3.Zero, BoundingBoxTypes.AABB);
                bullet.body.SetBoundaryPoints(minPos, maxPos);
                bullet.body.IsDisposable = false;
                bullet.body.Scale = new Vector3(5, 5, 5);
                // Here inverseWorld and a rotation of -0.01 about X and 3.08 about Y are set
                // before World is built, so each missile's World includes that orientation.
                bullet.inverseWorld = true;
                bullet.body.EulerRotation = new Vector3(-0.01f, 3.08f, 0);
                bullet.World = Matrix.CreateRotationY(bullet.body.EulerRotation.Y) * Matrix.CreateRotationX(bullet.body.EulerRotation.X) * Matrix.CreateRotationZ(bullet.body.EulerRotation.Z) * Matrix.CreateScale(bullet.body.Scale) * Matrix.CreateTranslation(bullet.body.Position);
                bullet.bulletRay = new Ray();
                LoadEffect(bullet.body.Model, ref bullet.World, ref bullet.sceneObject);
                SceneEnv.missileLancher.lstbullet.Add(bullet);

            }

            // The launcher model starts hidden and aims with SceneEnv.Aim rather than Aim1.
            SceneEnv.missileLancher.sceneObject.Visibility = ObjectVisibility.None;
            SceneEnv.missileLancher.Aim = SceneEnv.Aim;
            #endregion

            #region HoleLauncher
            SceneEnv.holeLauncher = new Gun();
            // Reuses the machine gun's mesh; Scale below is set to 0.5.
            Model holeLauncherModel = Engine.Content.Load<Model>("Content/Models/Guns/MachineGun/zs_snippergun3_v004");

            SceneEnv.holeLauncher.body = new GameObject(ref holeLauncherModel, new Vector3(28.0f, 1200.0f, 500.0f + 328f), BoundingBoxTypes.AABB);
            SceneEnv.holeLauncher.body.SetBoundaryPoints(new Vector3(-100.0f, -100.0f, -100.0f), new Vector3(moveScale, moveScale, -100.0f));
            SceneEnv.holeLauncher.body.EulerRotation = new Vector3(-0.51f, 3.08f, 0);
            // new Vector3(0.5f) sets all three components to 0.5.
            SceneEnv.holeLauncher.body.Scale = new Vector3(0.5f);
            SceneEnv.holeLauncher.body.IsDisposable = false;
            SceneEnv.holeLauncher.inverseWorld = true;
            SceneEnv.holeLauncher.isAutomatic = false;
            SceneEnv.holeLauncher.bulletSpeed = 50.0f;
            SceneEnv.holeLauncher.World = Matrix.CreateRotationY(SceneEnv.holeLauncher.body.EulerRotation.Y) * Matrix.CreateRotationX(SceneEnv.holeLauncher.body.EulerRotation.X) * Matrix.CreateRotationZ(SceneEnv.holeLauncher.body.EulerRotation.Z) * Matrix.CreateScale(SceneEnv.holeLauncher.body.Scale) * Matrix.CreateTranslation(SceneEnv.holeLauncher.body.Position);
            LoadEffect(SceneEnv.holeLauncher.body.Model, ref SceneEnv.holeLauncher.World, ref SceneEnv.holeLauncher.sceneObject);


            Model bulletModelHole = Engine.Content.Load<Model>("Content/Models/Guns/Bullet/bulletshell_2");
            // The broken slab pieces use the same asset path as Glassmodel.
            Model slabPieceModel = Engine.Content.Load<Model>("Content/Models/slab/slab_glass_v001");
            // Each pass adds one bullet and one broken slab piece, so both lists end with 20
            // entries and entry i of each is built in the same pass.
            for (int i = 0; i < 20; i++)
            {
                Bullet bullet = new Bullet();
                bullet.body = new GameObject(ref bulletModelHole, Vector3.Zero, BoundingBoxTypes.AABB);
                bullet.body.SetBoundaryPoints(minPos, maxPos);
                bullet.body.IsDisposable = false;
                bullet.body.Scale = new Vector3(3, 3, 3);
                bullet.World = Matrix.CreateRotationY(bullet.body.EulerRotation.Y) * Matrix.CreateRotationX(bullet.body.EulerRotation.X) * Matrix.CreateRotationZ(bullet.body.EulerRotation.Z) * Matrix.CreateScale(bullet.body.Scale) * Matrix.CreateTranslation(bullet.body.Position);
                bullet.bulletRay = new Ray();
                LoadEffect(bullet.body.Model, ref bullet.World, ref bullet.sceneObject);
                SceneEnv.holeLauncher.lstbullet.Add(bullet);


                BrokenSlab slabPiece = new BrokenSlab();
                slabPiece.body = new GameObject(ref slabPieceModel, Vector3.Zero, BoundingBoxTypes.AABB);
                slabPiece.body.SetBoundaryPoints(new Vector3(-100.0f, -100.0f, -100.0f), new Vector3(moveScale, moveScale, -100.0f));
                // World is built here from the piece's starting values, before Scale 3 is assigned
                // on the next line, so that scale is not in this World.
                slabPiece.World = Matrix.CreateRotationY(slabPiece.body.EulerRotation.Y) * Matrix.CreateRotationX(slabPiece.body.EulerRotation.X) * Matrix.CreateRotationZ(slabPiece.body.EulerRotation.Z) * Matrix.CreateScale(slabPiece.body.Scale) * Matrix.CreateTranslation(slabPiece.body.Position);
                slabPiece.body.Scale = new Vector3(3, 3, 3);
                slabPiece.body.IsDisposable = false;
                // A thin 8 by 0.5 by 8 box.
                slabPiece.body.BoundingBoxSize = new Vector3(8, 0.5f, 8);
                // Each piece gets its own CheckTime instance, so timers are not shared between
                // pieces.
                slabPiece.timer = new CheckTime();
                LoadEffect(slabPiece.body.Model, ref slabPiece.World, ref slabPiece.sceneObject);
                SceneEnv.holeLauncher.lstBrokenSlab.Add(slabPiece);
                // Pieces start hidden after LoadEffect has created their scene objects.
                slabPiece.sceneObject.Visibility = ObjectVisibility.None;
            }

            SceneEnv.holeLauncher.sceneObject.Visibility = ObjectVisibility.None;
            #endregion

            #region Avatar
            // Three avatars are built the same way, each at scale 2 with a 7 by 7 by 7 box.
            SceneEnv.Avatar = new SunburnObject();
            Model Avatar = Engine.Content.Load<Model>("" + "Content/Models/Man/man");

            // First avatar at (0, 1000, 1060), turned 3.14 radians about Y.
            SceneEnv.Avatar.body = new GameObject(ref Avatar, new Vector3(0, 1000.0f, 500.0f + 560f), BoundingBoxTypes.AABB);
            SceneEnv.Avatar.body.SetBoundaryPoints(minPos, maxPos);
            SceneEnv.Avatar.body.IsDisposable = false;
            SceneEnv.Avatar.body.Scale = new Vector3(2, 2, 2);
            SceneEnv.Avatar.body.BoundingBoxSize = new Vector3(7, 7, 7);
            SceneEnv.Avatar.body.EulerRotation = new Vector3(0, 3.14f, 0);
            SceneEnv.Avatar.World = Matrix.CreateRotationY(SceneEnv.Avatar.body.EulerRotation.Y) * Matrix.CreateRotationX(SceneEnv.Avatar.body.EulerRotation.X) * Matrix.CreateRotationZ(SceneEnv.Avatar.body.EulerRotation.Z) * Matrix.CreateScale(SceneEnv.Avatar.body.Scale) * Matrix.CreateTranslation(SceneEnv.Avatar.body.Position);
            LoadEffect(SceneEnv.Avatar.body.Model, ref SceneEnv.Avatar.World, ref SceneEnv.Avatar.sceneObject);



            SceneEnv.AvatarOne = new SunburnObject();
            Model AvatarOne = Engine.Content.Load<Model>("" + "Content/Models/Man/man");

            // Second avatar at (150, 1000, 375), also turned 3.14 radians about Y.
            SceneEnv.AvatarOne.body = new GameObject(ref AvatarOne, new Vector3(150, 1000.0f, 500.0f - 125f), BoundingBoxTypes.AABB);
            SceneEnv.AvatarOne.body.SetBoundaryPoints(minPos, maxPos);
            SceneEnv.AvatarOne.body.IsDisposable = false;
            SceneEnv.AvatarOne.body.Scale = new Vector3(2, 2, 2);
            SceneEnv.AvatarOne.body.BoundingBoxSize = new Vector3(7, 7, 7);
            SceneEnv.AvatarOne.body.EulerRotation = new Vector3(0, 3.14f, 0);
            SceneEnv.AvatarOne.World = Matrix.CreateRotationY(SceneEnv.AvatarOne.body.EulerRotation.Y) * Matrix.CreateRotationX(SceneEnv.AvatarOne.body.EulerRotation.X) * Matrix.CreateRotationZ(SceneEnv.AvatarOne.body.EulerRotation.Z) * Matrix.CreateScale(SceneEnv.AvatarOne.body.Scale) * Matrix.CreateTranslation(SceneEnv.AvatarOne.body.Position);
            LoadEffect(SceneEnv.AvatarOne.body.Model, ref SceneEnv.AvatarOne.World, ref SceneEnv.AvatarOne.sceneObject);



            SceneEnv.AvatarTwo = new SunburnObject();
            Model AvatarTwo = Engine.Content.Load<Model>("" + "Content/Models/Man/man");

            // Third avatar at (-350, 1000, 125) with no rotation.
            SceneEnv.AvatarTwo.body = new GameObject(ref AvatarTwo, new Vector3(-350, 1000.0f, 500.0f - 375f), BoundingBoxTypes.AABB);
            SceneEnv.AvatarTwo.body.SetBoundaryPoints(minPos, maxPos);
            SceneEnv.AvatarTwo.body.IsDisposable = false;
            SceneEnv.AvatarTwo.body.Scale = new Vector3(2, 2, 2);
            SceneEnv.AvatarTwo.body.BoundingBoxSize = new Vector3(7, 7, 7);
            SceneEnv.AvatarTwo.body.EulerRotation = new Vector3(0, 0, 0);
            SceneEnv.AvatarTwo.World = Matrix.CreateRotationY(SceneEnv.AvatarTwo.body.EulerRotation.Y) * Matrix.CreateRotationX(SceneEnv.AvatarTwo.body.EulerRotation.X) * Matrix.CreateRotationZ(SceneEnv.AvatarTwo.body.EulerRotation.Z) * Matrix.CreateScale(SceneEnv.AvatarTwo.body.Scale) * Matrix.CreateTranslation(SceneEnv.AvatarTwo.body.Position);
            LoadEffect(SceneEnv.AvatarTwo.body.Model, ref SceneEnv.AvatarTwo.World, ref SceneEnv.AvatarTwo.sceneObject);

            #endregion


            #region Shop


            // Machine Gun
            Gun gun = new Gun();
            // gun now refers to SceneEnv.machineGun, so every assignment below configures that
            // same object, which is also Player.currentGun.
            gun = SceneEnv.machineGun;
            // The starting weapon is already bought and selected, with 20 ammo boxes of 20 rounds
            // each.
            gun.IsBought = true;
            gun.isSelected = true;
            gun.GunPrice = 100;
            gun.AmmunoPrice = 50;
            gun.noOfAmmunoBox = 20;
            gun.noOfRoundsPerBox = 20;
            gun.WeaponName = "Gun1";
            gun.Name = "MachineGun";
            // Shop pages are laid out in steps of 1280 along X, starting here at (0, 0).
            gun.ShopPosBak = new Vector2(0, 0);
            gun.ShopbakTexture = Engine.Content.Load<Texture2D>("Content/ShoppingScreens/machinegun_screen");
            gun.Info = "";
            gun.ammunoTex = Engine.Content.Load<Texture2D>("Content/Models/WeaponShop/bullet_50_100");

            // Turret Gun
            Gun gun1 = new Gun();
            // gun1 refers to SceneEnv.turrentGun, so these settings land on the turret built
            // above.
            gun1 = SceneEnv.turrentGun;
            gun1.IsBought = false;
            gun1.isSelected = false;
            gun1.GunPrice = 5000;
            gun1.AmmunoPrice = 500;
            gun1.WeaponName = "Gun2";
            gun1.Name = "TurretGun";
            // 0 + 1280 puts the turret page at (1280, 0).
            gun1.ShopPosBak = gun.ShopPosBak + new Vector2(1280, 0);
            gun1.Info = "";


            // Rocket Launcher
            Gun gun2 = new Gun();
            // gun2 refers to SceneEnv.missileLancher: 5 ammo boxes of 5 rounds each.
            gun2 = SceneEnv.missileLancher;
            gun2.IsBought = false;
            gun2.isSelected = false;
            gun2.GunPrice = 5000;
            gun2.AmmunoPrice = 300;
            gun2.noOfAmmunoBox = 5;
            gun2.noOfRoundsPerBox = 5;
            gun2.WeaponName = "Gun3";
            gun2.Name = "MissileLauncher";
            // Also (1280, 0), measured from the machine gun page.
            gun2.ShopPosBak = gun.ShopPosBak + new Vector2(1280, 0);
            gun2.ShopbakTexture = Engine.Content.Load<Texture2D>("Content/ShoppingScreens/Rocket_screen_1");
            gun2.Info = "";
            gun2.ammunoTex = Engine.Content.Load<Texture2D>("Content/Models/WeaponShop/rockets_50_100");


            //Hole Launcher
            Gun gun3 = new Gun();
            // gun3 refers to SceneEnv.holeLauncher.
            gun3 = SceneEnv.holeLauncher;
            gun3.IsBought = false;
            gun3.isSelected = false;
            gun3.GunPrice = 100;
            gun3.AmmunoPrice = 50;
            gun3.WeaponName = "Gun4";
            gun3.Name = "HoleLauncher";
            // 1280 + 1280 gives (2560, 0).
            gun3.ShopPosBak = gun2.ShopPosBak + new Vector2(1280, 0);
            gun3.Info = "";


            // Slab is a shop entry with no scene object here; its price is held in GunPrice like
            // the guns.
            Slab slab = new Slab();
            slab.IsBought = false;
            slab.isSelected = false;
            slab.GunPrice = 1000;
            slab.AmmunoPrice = 50;
            slab.WeaponName = "Gun5";
            slab.Name = "Slab";
            // Also measured from gun2, so the slab page is at (2560, 0).
            slab.ShopPosBak = gun2.ShopPosBak + new Vector2(1280, 0);
            slab.ShopbakTexture = Engine.Content.Load<Texture2D>("Content/ShoppingScreens/Bridge Slab_scren_1");
            slab.Info = "";


            Slab BridgeTower = new Slab();
            BridgeTower.IsBought = false;
            BridgeTower.isSelected = false;
            BridgeTower.GunPrice = 5000;
            BridgeTower.AmmunoPrice = 50;
            BridgeTower.WeaponName = "BT";
            BridgeTower.Name = "BridgeTower";
            // 2560 + 1280 gives (3840, 0).
            BridgeTower.ShopPosBak = slab.ShopPosBak + new Vector2(1280, 0);
            BridgeTower.ShopbakTexture = Engine.Content.Load<Texture2D>("Content/ShoppingScreens/Bridge_tower_screen_1");
            BridgeTower.Info = "";

            Shiled shiled = new Shiled();
            shiled.IsBought = false;
            shiled.isSelected = false;
            shiled.GunPrice = 200;
            shiled.AmmunoPrice = 200;
            shiled.WeaponName = "Gun6";
            shiled.Name = "Shield";
            // 3840 + 1280 gives (5120, 0).
            shiled.ShopPosBak = BridgeTower.ShopPosBak + new Vector2(1280, 0);
            shiled.ShopbakTexture = Engine.Content.Load<Texture2D>("Content/ShoppingScreens/civilian_health_screen");
            shiled.Info = "";


            SmallBridge smallBridge = new SmallBridge();
            smallBridge.IsBought = false;
            smallBridge.isSelected = false;
            smallBridge.GunPrice = 2000;
            smallBridge.AmmunoPrice = 50;
            smallBridge.WeaponName = "Gun6";
            smallBridge.Name = "Shield";
            // 5120 + 1280 gives (6400, 0).
            smallBridge.ShopPosBak = shiled.ShopPosBak + new Vector2(1280, 0);
            smallBridge.ShopbakTexture = Engine.Content.Load<Texture2D>("Content/ShoppingScreens/mini-catwalk_screen");
            smallBridge.Info = "";


            SmallBridge longBridge = new SmallBridge();
            longBridge.IsBought = false;
            longBridge.isSelected = false;
            longBridge.GunPrice = 3000;
            longBridge.AmmunoPrice = 50;
            longBridge.WeaponName = "Gun6";
            longBridge.Name = "Shield";
            // 6400 + 1280 gives (7680, 0).
            longBridge.ShopPosBak = smallBridge.ShopPosBak + new Vector2(1280, 0);
            longBridge.ShopbakTexture = Engine.Content.Load<Texture2D>("Content/ShoppingScreens/long_catwalk_screen1");
            longBridge.Info = "";



            // Starting ammo: 500 for the machine gun and 0 for the missile launcher.
            gun.totalbullets = 500;
            gun2.totalbullets = 0;

            // lstMachineItem and lstWeapon receive the same seven items in the same order, so an
            // index in one list names the same item in the other.
            Player.lstMachineItem.Add(gun);
            Player.lstMachineItem.Add(gun2);
            Player.lstMachineItem.Add(slab);
            Player.lstMachineItem.Add(BridgeTower);
            Player.lstMachineItem.Add(shiled);
            Player.lstMachineItem.Add(smallBridge);
            Player.lstMachineItem.Add(longBridge);

            Player.lstWeapon.Add(gun);
            Player.lstWeapon.Add(gun2);
            Player.lstWeapon.Add(slab);
            Player.lstWeapon.Add(BridgeTower);
            Player.lstWeapon.Add(shiled);
            Player.lstWeapon.Add(smallBridge);
            Player.lstWeapon.Add(longBridge);

            // At the start, only the machine gun is in the available list.
            Player.lstAvailableWeapons.Add(gun);


            // One page per item, in list order, at X 0, 1280, 2560, 3840, 5120, 6400 and 7680.
            // Only the first page, the machine gun's, gets true as its third argument.
            lstShoppingScreens.Add(new ShoppingScreenNode(gun.ShopbakTexture, gun.ShopPosBak, true));
            lstShoppingScreens.Add(new ShoppingScreenNode(gun2.ShopbakTexture, gun2.ShopPosBak, false));
            lstShoppingScreens.Add(new ShoppingScreenNode(slab.ShopbakTexture, slab.ShopPosBak, false));
            lstShoppingScreens.Add(new ShoppingScreenNode(BridgeTower.ShopbakTexture, BridgeTower.ShopPosBak, false));
            lstShoppingScreens.Add(new ShoppingScreenNode(shiled.ShopbakTexture, shiled.ShopPosBak, false));
            lstShoppingScreens.Add(new ShoppingScreenNode(smallBridge.ShopbakTexture, smallBridge.ShopPosBak, false));
            lstShoppingScreens.Add(new ShoppingScreenNode(longBridge.ShopbakTexture, longBridge.ShopPosBak, false));



            // Arrow textures are stored in fields of this class.
            rightArrowTex = Engine.Content.Load<Texture2D>("Content/gc_shopingscreen/right_arrow");
            leftArrowTex = Engine.Content.Load<Texture2D>("Content/gc_shopingscreen/left_arrow");

            // Icon and HUD textures are stored in fields; zombiesCountTex is stored on SceneEnv.
            avatarTex = Engine.Content.Load<Texture2D>("Content/Textures/man_help_icon");

            avatarAttackTex = Engine.Content.Load<Texture2D>("Content/Textures/man_icon");

            skywalkTex = Engine.Content.Load<Texture2D>("Content/Textures/skywalk_px");
            SceneEnv.zombiesCountTex = Engine.Content.Load<Texture2D>("Content/Textures/zombie_100");

            #endregion



            #region Explosion Effect
            // Built with this game instance. AutoInitialize is given the Game's own GraphicsDevice
            // and Content rather than Engine.Content.
            SceneEnv.explosionParticleSystem = new ExplosionParticleSystem(this);
            SceneEnv.explosionParticleSystem.AutoInitialize(GraphicsDevice, Content, Engine.SpriteBatch);
            // Beige explosions at a particle size of 1.
            SceneEnv.explosionParticleSystem.ExplosionColor = Color.Beige;
            SceneEnv.explosionParticleSystem.ExplosionParticleSize = 1;
            #endregion
            #region skybox
            // The sky needs three assets: a cube mesh, its effect and a cubemap texture.
            Model skycube = Engine.Content.Load<Model>("Content/Skybox/skycube");
            Effect skyEffect = Engine.Content.Load<Effect>("Content/Skybox/Skybox");
            TextureCube cubemap = Engine.Content.Load<TextureCube>("Content/Skybox/FullskiesSunset0025");
            // The skybox is centred 6000 units below the origin and given the entry of level1
            // stored under LevelStatesList.Menu. Its Size is then set to 8192.
            skyBox = new SkyBox(skycube, skyEffect, cubemap, new Vector3(0, -6000, 0), level1[LevelStatesList.Menu]);
            skyBox.Size = 8192;
            skyBox.IsDisposable = false;
            #endregion

            #region BoundingBox

            // Exactly 12 boxes are built. SceneEnv.lstBoundingBoxParams must hold at least 12
            // entries, or indexing it throws.
            for (int i = 0; i < 12; i++)
            {
                SunburnObject BoundingBox = new SunburnObject();
                // The asset number is i + 1, so i = 0 loads boundingbox_1 and i = 11 loads
                // boundingbox_12.
                Model BoundingBoxModel = Engine.Content.Load<Model>("" + "Content/BoundingBox/boundingbox_" + (i + 1));
                // Each box is placed at the position from its matching params entry.
                BoundingBox.body = new GameObject(ref BoundingBoxModel, SceneEnv.lstBoundingBoxParams[i].position, BoundingBoxTypes.AABB);
                BoundingBox.body.SetBoundaryPoints(new Vector3(-100.0f, -100.0f, -100.0f), new Vector3(moveScale, moveScale, -100.0f));
                // World is built before Scale and BoundingBoxSize are assigned, from the body's
                // starting values.
                BoundingBox.World = Matrix.CreateRotationY(BoundingBox.body.EulerRotation.Y) * Matrix.CreateRotationX(BoundingBox.body.EulerRotation.X) * Matrix.CreateRotationZ(BoundingBox.body.EulerRotation.Z) * Matrix.CreateScale(BoundingBox.body.Scale) * Matrix.CreateTranslation(BoundingBox.body.Position);
                BoundingBox.body.Scale = new Vector3(1f, 1, 1);
                // The box size also comes from the matching params entry.
                BoundingBox.body.BoundingBoxSize = SceneEnv.lstBoundingBoxParams[i].sizeOfBB;
                BoundingBox.body.IsDisposable = false;
                LoadEffect(BoundingBox.body.Model, ref BoundingBox.World, ref BoundingBox.sceneObject);
                // These meshes are loaded but hidden.
                BoundingBox.sceneObject.Visibility = ObjectVisibility.None;
                // Only the body's BoundingBox, read after its size is set, is kept in
                // lstBoundingBoxes; the SunburnObject holder itself stays local.
                SceneEnv.lstBoundingBoxes.Add(BoundingBox.body.BoundingBox);
            }
            #endregion




            #region SMOKE EFFECT
            // The flash system is initialized with Engine.GraphicsDevice, while the smoke system
            // below uses the Game's GraphicsDevice.
            SceneEnv.FlashParticleSystem = new ExplosionFlashParticleSystem(this);
            SceneEnv.FlashParticleSystem.AutoInitialize(Engine.GraphicsDevice, Content, Engine.SpriteBatch);

            // SceneEnv.SmokeParticleSystem holds a GasFallParticleSystem.
            SceneEnv.SmokeParticleSystem = new GasFallParticleSystem(this);
            SceneEnv.SmokeParticleSystem.AutoInitialize(GraphicsDevice, Content, Engine.SpriteBatch);

            #endregion
        }

        #endregion
    }

}
