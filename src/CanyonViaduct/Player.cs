/*
 * Runs the player side of each frame: it reads gamepad and keyboard input to move, aim, zoom and
 * switch weapons, then places the camera behind the current gun's aim, fires pooled bullets and
 * moves every gun's bullets. Update calls HandleInput, UpDateCamera, Fire, MoveBullet and
 * BrokenSlabVisibiltyOff in that order, so a change to the gun's pose or fire flag affects the
 * camera and bullets in the same frame. Most state is shared through statics. currentGun,
 * selectedWeapon and the weapon lists live on Player, while the guns, slabs, particle systems,
 * camera and input devices come from SceneEnv and Engine. Bullets and broken-slab pieces are never
 * created here: each pool is reused by toggling isActive, visibility and position. Reset gives
 * every gun a fixed start pose and sets the camera offsets that UpDateCamera reads, and both
 * Update and Reset dereference currentGun, so it must be assigned first.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Effects;
using SynapseGaming.LightingSystem.Effects.Techniques;
using SynapseGaming.LightingSystem.Editor;
using SynapseGaming.LightingSystem.Rendering;
using SynapseGaming.LightingSystem.Shadows;
using SynapseGaming.LightingSystem.Lights;
using SynapseGaming.LightingSystem.Modeling;
using SynapseGaming.LightingSystem.Physics;
using SynapseGaming.LightingSystem.Utilities;
using SynapseGaming.LightingSystem.Visibility;
using SynapseGaming.LightingSystem.Samples;
using DPSF;
using DPSF.ParticleSystems;


using YEngine;

#endregion Using Directives


namespace CanyonViaduct
{
    /// <summary>
    /// Keeps no per-instance link to the scene; everything it moves is reached through the static
    /// SceneEnv and Engine members and its own static gun fields.
    /// </summary>
    class Player
    {
        #region Fields

        /// <summary>
        /// Recomputed by every UpDateCamera call from the aim's Euler angles minus rotOffset, so it
        /// carries nothing from one frame to the next.
        /// </summary>
        private Matrix Rotation;
        public static List<Gun> lstMachineItem = new List<Gun>();
        public static List<Gun> lstWeapon = new List<Gun>();
        /// <summary>
        /// Ordered weapon cycle for the D-pad handlers; selectedWeapon indexes it, and an entry
        /// becomes currentGun only after the IsBought and "Slab" name checks in HandleInput.
        /// </summary>
        public static List<Gun> lstAvailableWeapons = new List<Gun>();
        public static List<Slab> lstAvailableSlabs = new List<Slab>();
        public static List<Shiled> lstAvilableShields = new List<Shiled>();
        /// <summary>
        /// Scratch offset that UpDateCamera reuses for both the look-at and the eye offsets, then
        /// clears to zero.
        /// </summary>
        private Vector3 translation;

        //Player Attributes
        private Vector3 rotOffset = new Vector3(0, 0, 0);
        private Vector3 cameraPos;
        /// <summary>
        /// Offset in the aim's rotated frame that is added to the aim position to get the camera
        /// look-at point; Reset sets it to (0,-1,-25), 25 units ahead along the rotated -Z and one
        /// unit down.
        /// </summary>
        public Vector3 camLookOffset;
        /// <summary>
        /// Offset in the aim's rotated frame for the camera eye; Reset sets it to (0,1,1.25),
        /// slightly above and behind the aim.
        /// </summary>
        public Vector3 camOffset;

        /// <summary>
        /// The gun the player controls. Input, camera, firing and zoom all act on it, so it must be
        /// non-null before Update or Reset runs.
        /// </summary>
        public static Gun currentGun;
        /// <summary>
        /// Holds the weapon picked by a D-pad press while it is posed to match currentGun and then
        /// promoted.
        /// </summary>
        public static Gun gun;
        #region for ViewPoint
        private Vector3 targetPos;
        public Vector3 eulerRot;
        #endregion


        #region  ChkTimes
        public CheckTime ChktimeforbrokenSlab = new CheckTime();

        private CheckTime targetTimer = new CheckTime();
        #endregion
        #region for bullet

        public Vector3 bulletrotOffset = new Vector3(0, 1.57f, 0);
        public Matrix bulletRot;
        private Vector3 currentPos;
        private float dist;

        #endregion
        #region for Gun rotation
        /// <summary>
        /// gun rotation Timer
        /// </summary>
        private CheckTime gunRotationTime = new CheckTime();
        /// <summary>
        /// aiming positon to be moved
        /// </summary>
        private float aimMoveOffset = .01f;
        #endregion
        #region for collision Detection
        private bool moveAvatar;
        private bool rotGun;


        #endregion

        #region money management
        /// <summary>
        /// checking is there any new money is left in the scene to be collected
        /// </summary>

        public static int MoneyLeft;
        #endregion


        #region for multiple weapons

        /// <summary>
        /// Index into lstAvailableWeapons. DPadRight wraps it from the last index to 0, and
        /// DPadLeft wraps it from 0 to the last index when that weapon is bought.
        /// </summary>
        public static int selectedWeapon = 0;
        #endregion

        #region for movement
        private Vector3 localCameraLookat;
        private Vector3 localCamPos;
        /// <summary>
        /// Set true the first frame the left stick leaves centre and never cleared here, so delta
        /// is set to 3 only that once.
        /// </summary>
        private bool isMoving;
        /// <summary>
        /// Movement distance for a full stick deflection, applied once per HandleInput call and
        /// therefore once per Update.
        /// </summary>
        private float delta;
        private float tempX;
        private float tempZ;
        /// <summary>
        /// Stick displacement rotated by the gun's yaw; it is applied only when the moved position
        /// still passes CheckCollwidBoundary.
        /// </summary>
        private Vector3 tempPosition;
        #endregion

        #endregion



        #region Constructor
        /// <summary>
        /// Does nothing; setup comes from Reset and the static fields.
        /// </summary>
        public Player()
        {

        }
        #region Initialization



        #endregion Initialization

        #region Update and Draw



        #endregion Update and Draw
        #region member functions

        /// <summary>
        /// The order matters. Input runs first so the gun's pose and fire flag are current, the
        /// camera is then placed from that pose, and Fire reads the camera's LookAt to aim bullets,
        /// so it must follow UpDateCamera.
        /// </summary>
        public void Update()
        {
            HandleInput();
            UpDateCamera();
            Fire();
            MoveBullet();
            BrokenSlabVisibiltyOff();
            // Shrinks the explosion particle size by 5 each frame and floors it at 1, so a large
            // burst size decays back: 21 becomes 16, 11, 6, 1, then stays at 1.
            SceneEnv.explosionParticleSystem.ExplosionParticleSize -= 5;
            SceneEnv.explosionParticleSystem.ExplosionParticleSize = (SceneEnv.explosionParticleSystem.ExplosionParticleSize < 1) ? 1 : SceneEnv.explosionParticleSystem.ExplosionParticleSize;
            // Rebuilds the explosion system's world matrix at 0.15 scale around its current
            // translation and pairs it with the camera's view and projection before advancing it
            // by the frame's elapsed seconds.
            SceneEnv.explosionParticleSystem.SetWorldViewProjectionMatrices((Matrix.CreateScale(.15f) * Matrix.CreateTranslation(SceneEnv.explosionParticleSystem.World.Translation)), Engine.camera.ViewMatrix, Engine.camera.ProjectionMatrix);
            SceneEnv.explosionParticleSystem.Update((float)Engine.GameTime.ElapsedGameTime.TotalSeconds);
        }
        /// <summary>
        /// Hides each visible shield once its timer's CheckTimeCounter(5) returns true and drops it
        /// from SceneEnv.lstShields.
        /// </summary>
        private void ShieldsOFF()
        {
            for (int i = 0; i < SceneEnv.lstShields.Count; i++)
            {
                if (SceneEnv.lstShields[i].sceneObject.Visibility != ObjectVisibility.None)
                {
                    if (SceneEnv.lstShields[i].timer.CheckTimeCounter(5))
                    {
                        SceneEnv.lstShields[i].sceneObject.Visibility=ObjectVisibility.None;
                        
                        SceneEnv.lstShields.RemoveAt(i);
                    }
                }
            }
        }
        /// <summary>
        /// Retires broken-slab pieces that MoveBullet showed. Once a visible piece's timer
        /// CheckTimeCounter(10) returns true, the piece is hidden and its body moved to the origin.
        /// It stays in the list, and because it is hidden it is free again for MoveBullet's spawn
        /// search, which takes the first hidden entry.
        /// </summary>
        private void BrokenSlabVisibiltyOff()
        {
            for (int i = 0; i < SceneEnv.holeLauncher.lstBrokenSlab.Count; i++)
            {
                if (SceneEnv.holeLauncher.lstBrokenSlab[i].sceneObject.Visibility!=ObjectVisibility.None)
                {
                    
                        if (SceneEnv.holeLauncher.lstBrokenSlab[i].timer.CheckTimeCounter(10))
                        {
                            SceneEnv.holeLauncher.lstBrokenSlab[i].sceneObject.Visibility = ObjectVisibility.None;
                            SceneEnv.holeLauncher.lstBrokenSlab[i].body.Position = Vector3.Zero;
                        }
                }
            }
        }
        /// <summary>
        /// get a random position in circle
        /// </summary>
        /// <param name="center"> center of the circle</param>
        /// <param name="minRadius">smallest radius of the circle</param>
        /// <param name="maxRadius">largest radius of the circle</param>
        /// <param name="angle">angle on the circle</param>
        /// <returns></returns>
        public Vector3 GetPosInACircle(Vector3 center, int minRadius, int maxRadius, float angle)
        {
            int radius = RandomVarClass.GetRandomInt(minRadius, maxRadius);
            // Y is always center.Y + 1 rather than following the circle's plane, and the angle is
            // in radians. For example, center (0,0,0), radius 10 and angle 0 give (10,1,0), while
            // angle π/2 gives about (0,1,10).
            return center + new Vector3((float)(radius * Math.Cos(angle)), 1, (float)(radius * Math.Sin(angle)));
        }

        /// <summary>
        /// places the camera relative to the current gun's aim
        /// </summary>
        public void UpDateCamera()
        {
            // Turns the aim's Euler angles, less rotOffset, into a rotation matrix so both camera
            // offsets follow the aim's yaw and pitch.
            Rotation = MathUtil.Vector3ToMatrix(currentGun.Aim.body.EulerRotation - rotOffset);
            Engine.camera.LookAt = currentGun.Aim.body.Position;
            translation = Vector3.Transform(camLookOffset, Rotation);
            // Look-at is the aim position plus the rotated camLookOffset. With Reset's (0,-1,-25)
            // and no rotation, an aim at (28,1200,828) looks at (28,1199,803).
            Engine.camera.LookAt += translation;


            cameraPos = currentGun.Aim.body.Position;
            translation = Vector3.Transform(camOffset, Rotation);
            cameraPos += translation;
            // Eye is the aim position plus the rotated camOffset; with (0,1,1.25) unrotated and
            // the same aim this is (28,1201,829.25).
            Engine.camera.Position = cameraPos;

            // Clears the shared scratch vector so no stale offset carries into the next use.
            translation = Vector3.Zero;

        }
        /// <summary>
        /// fire the bullet from gun
        /// </summary>
      
        private void Fire()
        {
            // Fires at most one bullet per call, and only after the gun's timer reports
            // fireInterVal. The loop takes the first inactive bullet in the gun's own pool and
            // breaks, so if every bullet is active nothing is fired.
            if (currentGun.isfired)
            {
                if (currentGun.timer.CheckTimeCounter(currentGun.fireInterVal))
                {
                    
                    for (int i = 0; i < currentGun.lstbullet.Count; i++)
                    {
                        // A gun named "Slab" never launches anything from its pool here.
                        if (currentGun.Name != "Slab")
                        {
                            if (currentGun.lstbullet[i].isActive == false)
                            {
                                if (currentGun.isfired)
                                {
                                    currentGun.lstbullet[i].sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
                                }
                                currentGun.lstbullet[i].body.EulerRotation = currentGun.Aim.body.EulerRotation;
                                // Direction points from the aim toward the camera's look-at, which
                                // is why UpDateCamera must run first. The ray starts 0.1 units
                                // along that direction, just ahead of the aim.
                                currentGun.lstbullet[i].bulletRay.Direction = Vector3.Normalize(Engine.camera.LookAt - currentGun.Aim.body.Position);
                                currentGun.lstbullet[i].bulletRay.Position = currentGun.Aim.body.Position + (currentGun.lstbullet[i].bulletRay.Direction * .1f);

                                // The visible body starts 2 units below the aim and 2 units
                                // forward along the same direction. It is separate from the ray
                                // origin that is used for slab hit tests.
                                currentGun.lstbullet[i].body.Position = currentGun.Aim.body.Position - new Vector3(0, 2, 0) + (Vector3.Normalize(Engine.camera.LookAt - currentGun.Aim.body.Position) * 2);
                                currentGun.lstbullet[i].isActive = true;

                                // Sound and muzzle flash happen only while ammo remains;
                                // HandleInput raises isfired only when totalbullets is above zero.
                                if (currentGun.totalbullets > 0)
                                {
                                    // Any gun name other than "MachineGun" plays the missile
                                    // sound.
                                    if (currentGun.Name == "MachineGun")
                                    {
                                        Engine.GameSound.SoundName = "machine_gun_sound_4";
                                        Engine.GameSound.PlaySound();
                                    }
                                    else
                                    {
                                        Engine.GameSound.SoundName = "missile";
                                        Engine.GameSound.PlaySound();
                                    }
                                    SceneEnv.FlashParticleSystem.CameraPosition = Engine.camera.Position;
                                    // Asks the flash system for a one-particle burst, placed 20
                                    // units above the gun body.
                                    SceneEnv.FlashParticleSystem.Emitter.BurstParticles = 1;

                                    SceneEnv.FlashParticleSystem.Emitter.PositionData.Position = currentGun.body.Position+new Vector3(0,20,0) + Vector3.Transform(new Vector3(1, 0, 0), bulletRot) * 2;

                                }
                                // Uses up one round, never going below zero.
                                if (currentGun.totalbullets > 0) currentGun.totalbullets--;
                               break;
                            }
                            
                        }
                        

                    }
                    
                }

            }
            // Single-shot guns clear isfired after every call, so one press gives one attempt, and
            // a press that arrives before the interval has elapsed fires nothing. Automatic guns
            // keep isfired as HandleInput set it and fire once per interval while the trigger is
            // held.
            if (!currentGun.isAutomatic)
            {
                currentGun.isfired = false;
            }
        }
        /// <summary>
        /// move the bullets according to camera view
        /// </summary>
        private void MoveBullet()
        {
            // Advances the bullet pools of all four guns regardless of which one is current, so
            // shots keep flying after a weapon switch.
            int i = 0;
            for (i = 0; i < SceneEnv.machineGun.lstbullet.Count; i++)
            {
                if (SceneEnv.machineGun.lstbullet[i].isActive)
                {
                    // ChkCollision is asked first, and only a bullet it does not report as hitting
                    // moves this frame, by direction times the owning gun's bulletSpeed.
                    if (!SceneEnv.ChkCollision(SceneEnv.machineGun.lstbullet[i],false,false))
                    {
                        SceneEnv.machineGun.lstbullet[i].body.Position += SceneEnv.machineGun.lstbullet[i].bulletRay.Direction * SceneEnv.machineGun.bulletSpeed;
                        dist = Vector3.Distance(SceneEnv.machineGun.body.Position, SceneEnv.machineGun.lstbullet[i].body.Position);
                        // A bullet more than 4000 units from its gun is deactivated, hidden and
                        // parked at an aim position, which returns it to the pool for Fire.
                        if (Vector3.Distance(SceneEnv.machineGun.body.Position, SceneEnv.machineGun.lstbullet[i].body.Position) > 4000)
                        {
                            SceneEnv.machineGun.lstbullet[i].isActive = false;
                            SceneEnv.machineGun.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
                            SceneEnv.machineGun.lstbullet[i].body.Position = SceneEnv.machineGun.Aim.body.Position;
                        }

                    }
                    // UpdateWorld runs for every active bullet, moved or not, so the rendered
                    // transform matches the body.
                    SceneEnv.machineGun.lstbullet[i].UpdateWorld();

                }
                else
                {
                    // Inactive bullets are kept hidden and parked at their gun's body every frame.
                    SceneEnv.machineGun.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
                    SceneEnv.machineGun.lstbullet[i].body.Position = SceneEnv.machineGun.body.Position;
                    SceneEnv.machineGun.lstbullet[i].isActive = false;

                }
            }
            i = 0;
            for (i = 0; i < SceneEnv.turrentGun.lstbullet.Count; i++)
            {
                if (SceneEnv.turrentGun.lstbullet[i].isActive)
                {
                    if (!SceneEnv.ChkCollision(SceneEnv.turrentGun.lstbullet[i],false,false))
                    {
                        SceneEnv.turrentGun.lstbullet[i].body.Position += SceneEnv.turrentGun.lstbullet[i].bulletRay.Direction * SceneEnv.turrentGun.bulletSpeed;
                        dist = Vector3.Distance(SceneEnv.turrentGun.body.Position, SceneEnv.turrentGun.lstbullet[i].body.Position);
                        if (Vector3.Distance(SceneEnv.turrentGun.body.Position, SceneEnv.turrentGun.lstbullet[i].body.Position) > 4000)
                        {
                            SceneEnv.turrentGun.lstbullet[i].isActive = false;
                            SceneEnv.turrentGun.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
                            SceneEnv.turrentGun.lstbullet[i].body.Position = SceneEnv.Aim.body.Position;
                        }

                    }
                    SceneEnv.turrentGun.lstbullet[i].UpdateWorld();

                }
                else
                {
                    SceneEnv.turrentGun.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
                    SceneEnv.turrentGun.lstbullet[i].body.Position = SceneEnv.turrentGun.body.Position;

                }
            }
            i = 0;
            for (i = 0; i < SceneEnv.missileLancher.lstbullet.Count; i++)
            {
                if (SceneEnv.missileLancher.lstbullet[i].isActive)
                {
                    // Missile bullets are the only ones checked with both ChkCollision flags set
                    // to true.
                    if (!SceneEnv.ChkCollision(SceneEnv.missileLancher.lstbullet[i],true,true))
                    {
                        SceneEnv.missileLancher.lstbullet[i].body.Position += SceneEnv.missileLancher.lstbullet[i].bulletRay.Direction * SceneEnv.missileLancher.bulletSpeed;
                        dist = Vector3.Distance(SceneEnv.missileLancher.body.Position, SceneEnv.missileLancher.lstbullet[i].body.Position);
                        if (Vector3.Distance(SceneEnv.missileLancher.body.Position, SceneEnv.missileLancher.lstbullet[i].body.Position) > 4000)
                        {
                            SceneEnv.missileLancher.lstbullet[i].isActive = false;
                            SceneEnv.missileLancher.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
                            SceneEnv.missileLancher.lstbullet[i].body.Position = SceneEnv.missileLancher.Aim.body.Position;
                        }
                    }
                    SceneEnv.missileLancher.lstbullet[i].UpdateWorld();

                }
                else
                {
                    SceneEnv.missileLancher.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
                    SceneEnv.missileLancher.lstbullet[i].body.Position = SceneEnv.missileLancher.body.Position;

                }
            }
            i = 0;
            for (i = 0; i < SceneEnv.holeLauncher.lstbullet.Count; i++)
            {
                if (SceneEnv.holeLauncher.lstbullet[i].isActive)
                {
                    if (!SceneEnv.ChkCollision(SceneEnv.holeLauncher.lstbullet[i],false,false))
                    {
                        SceneEnv.holeLauncher.lstbullet[i].body.Position += SceneEnv.holeLauncher.lstbullet[i].bulletRay.Direction * SceneEnv.holeLauncher.bulletSpeed;
                        dist = Vector3.Distance(SceneEnv.holeLauncher.body.Position, SceneEnv.holeLauncher.lstbullet[i].body.Position);

                        if (Vector3.Distance(SceneEnv.holeLauncher.body.Position, SceneEnv.holeLauncher.lstbullet[i].body.Position) > 4000)
                        {
                            SceneEnv.holeLauncher.lstbullet[i].isActive = false;
                            SceneEnv.holeLauncher.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
                            SceneEnv.holeLauncher.lstbullet[i].body.Position = SceneEnv.Aim.body.Position;

                        }


                        // While a hole-launcher shot flies, each visible slab with SlabHealth
                        // above 20 whose glass body is within 20 units of the bullet gets a ray
                        // test. A hit gives the distance along the ray.
                        for (int j = 0; j < SceneEnv.lstslabs.Count; j++)
                        {
                            if (SceneEnv.lstslabs[j].sceneObject.Visibility != ObjectVisibility.None)
                            {
                                if (SceneEnv.lstslabs[j].SlabHealth > 20)
                                {
                                    if (Vector3.Distance(SceneEnv.lstslabs[j].glassObj.body.Position, SceneEnv.holeLauncher.lstbullet[i].body.Position) <= 20)
                                    {
                                        float loc = ChkcollWidbulletsNslab(SceneEnv.lstslabs[j].glassObj, SceneEnv.holeLauncher.lstbullet[i]);
                                        // A return of 0 means no hit or an inactive bullet, so a
                                        // hit at distance exactly 0 is also treated as a miss.
                                        if (loc != 0)
                                        {
                                            // Shows the first hidden broken-slab piece at
                                            // SceneEnv.Aim's position plus direction times hit
                                            // distance. For example, distance 12 along (0,0,-1)
                                            // places it 12 units toward -Z. If every piece is
                                            // visible, none is shown.
                                            for (int k = 0; k < SceneEnv.holeLauncher.lstBrokenSlab.Count; k++)
                                            {
                                                if (SceneEnv.holeLauncher.lstBrokenSlab[k].sceneObject.Visibility == ObjectVisibility.None)
                                                {
                                                    SceneEnv.holeLauncher.lstBrokenSlab[k].sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
                                                    SceneEnv.holeLauncher.lstBrokenSlab[k].body.Position = SceneEnv.Aim.body.Position + SceneEnv.holeLauncher.lstbullet[i].bulletRay.Direction * loc;

                                                    SceneEnv.holeLauncher.lstBrokenSlab[k].UpdateWorld();
                                                    break;


                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }
                    SceneEnv.holeLauncher.lstbullet[i].UpdateWorld();

                }
                else
                {
                    SceneEnv.holeLauncher.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
                    SceneEnv.holeLauncher.lstbullet[i].body.Position = SceneEnv.holeLauncher.body.Position;

                }
            }
        }
        /// <summary>
        /// bullet collision with targets
        /// </summary>
        /// <param name="bullet"></param>
        /// <returns></returns>
        public static bool ChkCollisionWithBoundingBoxes(Bullet bullet)
        {
            for (int i = 0; i < SceneEnv.lstBoundingBoxes.Count; i++)
            {
                if (bullet.body.BoundingBox.Contains(SceneEnv.lstBoundingBoxes[i]) == ContainmentType.Intersects)
                {
                    
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// bullet collision with slabs
        /// </summary>
        /// <param name="glassTex"></param>
        /// <param name="bullet"></param>
        /// <returns></returns>
        /// 

        public float ChkcollWidbulletsNslab(SunburnObject glassTex, Bullet bullet)
        {
            if (bullet.isActive)
            {

                float? res = bullet.bulletRay.Intersects(glassTex.body.BoundingBox);
                if (res != null)
                {
                    bullet.isActive = false;
                    bullet.sceneObject.Visibility = ObjectVisibility.None;
                    bullet.body.Position = SceneEnv.Aim.body.Position;
                    return (float)res;
                }
            }
            return 0;
        }
        /// <summary>
        /// checking whether the position lies inside the play area
        /// </summary>
        /// <param name="Pos"></param>
        /// <returns></returns>
        public bool CheckCollwidBoundary(Vector3 Pos)
        {
            if (SceneEnv.bSphere.Contains(Pos) != ContainmentType.Contains)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Runs once per Update and handles, in order, weapon cycling, zoom, model visibility,
        /// stick movement, aiming, the pitch clamp, the world refresh and the fire flag. Every step
        /// after the D-pad handling acts on whatever currentGun that handling left.
        /// </summary>
        private void HandleInput()
        {


            // DPadRight first unzooms to FOV 50. At the last index it wraps to 0 with no IsBought
            // check. Otherwise it moves forward only if the next weapon is bought, skipping one
            // more slot when that weapon is named "Slab", and beeps when the next weapon is not
            // bought.
            if (Engine.GamePadDevice.WasButtonPressed(Buttons.DPadRight))
            {
                Engine.camera.FOV = 50;
                currentGun.isZoomed = false;
                SceneEnv.machineGun.isZoomed = false;
                SceneEnv.missileLancher.isZoomed = false;
                if (selectedWeapon == lstAvailableWeapons.Count - 1)
                {
                    selectedWeapon = 0;

                }
                else if (selectedWeapon < lstAvailableWeapons.Count - 1)
                {
                    if (lstAvailableWeapons[selectedWeapon + 1].IsBought)
                    {
                        selectedWeapon++;
                        if(lstAvailableWeapons[selectedWeapon].Name=="Slab")
                        {
                            selectedWeapon++;
                        }
                    }
                    else
                    {
                        Engine.GameSound.SoundName = "beep_sound_1";
                        Engine.GameSound.PlaySound();
                    }


                }
                // The new gun takes the old gun's and aim's position plus pitch and yaw, with roll
                // set to zero, so switching does not move the view.
                gun = lstAvailableWeapons[selectedWeapon];
                if (gun != null&&gun.Name!="Slab")
                {
                    gun.body.Position = currentGun.body.Position;
                    gun.body.EulerRotation = new Vector3(currentGun.body.EulerRotation.X, currentGun.body.EulerRotation.Y, 0);
                    gun.UpdateWorld();
                    gun.Aim.body.Position = currentGun.Aim.body.Position;
                    gun.Aim.body.EulerRotation = new Vector3(currentGun.Aim.body.EulerRotation.X, currentGun.Aim.body.EulerRotation.Y, 0);
                    gun.Aim.UpdateWorld();
                    currentGun = gun;
                    {
                        // Hides the machine gun and missile launcher models and aims, then shows
                        // the new current gun and its aim.
                        SceneEnv.machineGun.sceneObject.Visibility = ObjectVisibility.None;
                        SceneEnv.machineGun.Aim.sceneObject.Visibility = ObjectVisibility.None;
                        SceneEnv.missileLancher.sceneObject.Visibility = ObjectVisibility.None;
                        SceneEnv.missileLancher.Aim.sceneObject.Visibility = ObjectVisibility.None;
                        currentGun.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
                        currentGun.Aim.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
                    }
                }
            }

            // DPadLeft works in reverse and hides the hole launcher first. At 0 it wraps to the
            // last index only if that weapon is bought; otherwise it steps back only if the
            // previous weapon is bought, with no skip for "Slab".
            if (Engine.GamePadDevice.WasButtonPressed(Buttons.DPadLeft))
            {
                Engine.camera.FOV = 50;
                currentGun.isZoomed = false;
                SceneEnv.machineGun.isZoomed = false;
                SceneEnv.missileLancher.isZoomed = false;
                SceneEnv.holeLauncher.isZoomed = false;
                SceneEnv.turrentGun.isZoomed = false;
                SceneEnv.holeLauncher.sceneObject.Visibility = ObjectVisibility.None;
                if (selectedWeapon == 0)
                {
                    if (lstAvailableWeapons[lstAvailableWeapons.Count - 1].IsBought)
                        selectedWeapon = lstAvailableWeapons.Count - 1;

                }
                else if (selectedWeapon > 0)
                {
                    if (lstAvailableWeapons[selectedWeapon - 1].IsBought)
                    {
                        selectedWeapon--; 
                        
                    }
                    else
                    {
                        Engine.GameSound.SoundName = "beep_sound_1";
                        Engine.GameSound.PlaySound();
                    }

                }

                gun = lstAvailableWeapons[selectedWeapon];
                // When the selected entry is named "Slab", currentGun stays as it was while
                // selectedWeapon points at that entry.
                if (gun != null && gun.Name != "Slab")
                {
                    gun.body.Position = currentGun.body.Position;
                    gun.body.EulerRotation = new Vector3(currentGun.body.EulerRotation.X, currentGun.body.EulerRotation.Y, 0);
                    gun.UpdateWorld();
                    gun.Aim.body.Position = currentGun.Aim.body.Position;
                    gun.Aim.body.EulerRotation = new Vector3(currentGun.Aim.body.EulerRotation.X, currentGun.Aim.body.EulerRotation.Y, 0);
                    gun.Aim.UpdateWorld();
                    currentGun = gun;
                    {
                        SceneEnv.machineGun.sceneObject.Visibility = ObjectVisibility.None;
                        SceneEnv.machineGun.Aim.sceneObject.Visibility = ObjectVisibility.None;
                        SceneEnv.missileLancher.sceneObject.Visibility = ObjectVisibility.None;
                        SceneEnv.missileLancher.Aim.sceneObject.Visibility = ObjectVisibility.None;
                        currentGun.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
                        currentGun.Aim.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
                    }
                }
            }

            // A fresh LeftShoulder press or Z key zooms in at the gun's LowestZoomRange FOV and
            // hides every gun model, including the current one.
            if (Engine.GamePadDevice.WasButtonPressed(Buttons.LeftShoulder) || Engine.KeyBoardDevice.WasKeyPressed(Keys.Z))
            {
                if (!currentGun.isZoomed )
                {
                    Engine.camera.FOV = currentGun.LowestZoomRange;
                    currentGun.isZoomed = true;
                    SceneEnv.machineGun.isZoomed = true;
                    SceneEnv.missileLancher.isZoomed = true;
                    SceneEnv.machineGun.sceneObject.Visibility = ObjectVisibility.None;
                    SceneEnv.missileLancher.sceneObject.Visibility = ObjectVisibility.None;
                    SceneEnv.holeLauncher.sceneObject.Visibility = ObjectVisibility.None;
                    SceneEnv.turrentGun.sceneObject.Visibility = ObjectVisibility.None;
                    currentGun.sceneObject.Visibility = ObjectVisibility.None;
                }
            }
            // Holding LeftShoulder narrows FOV by 0.75 per frame down to HighestZoomRange and
            // clamps there. For example, from 40 with a limit of 20 it takes 27 frames, ending at
            // 20 exactly.
            if (Engine.GamePadDevice.IsButtonDown(Buttons.LeftShoulder))
            {
                if (currentGun.isZoomed )
                {
                    if (Engine.camera.FOV > currentGun.HighestZoomRange)
                    {
                        Engine.camera.FOV -= .75f;
                        if (Engine.camera.FOV < currentGun.HighestZoomRange)
                        {
                            Engine.camera.FOV = currentGun.HighestZoomRange;
                        }
                    }
                    else
                    {
                        Engine.camera.FOV = currentGun.HighestZoomRange;
                    }


                  
                }
            }
            // Holding RightShoulder widens FOV by 0.75 per frame. Once FOV reaches
            // LowestZoomRange, the next frame leaves zoom, resets FOV to 50 and shows the gun and
            // its aim again.
            if (Engine.GamePadDevice.IsButtonDown(Buttons.RightShoulder))
            {
                if (currentGun.isZoomed)
                {
                    if (Engine.camera.FOV < currentGun.LowestZoomRange)
                    {
                        Engine.camera.FOV += .75f;
                    }
                    else
                    {
                        Engine.camera.FOV = 50;
                        currentGun.isZoomed = false;
                        SceneEnv.machineGun.isZoomed = false;
                        SceneEnv.missileLancher.isZoomed = false;

                        {
                            currentGun.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
                            currentGun.Aim.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
                        }
                    }
                }
            }
            // Visibility is set again every frame so that only the current gun's model is shown.
            // When zoomed, this re-shows the model that the zoom press hid and leaves the aim
            // untouched; when not zoomed, the aim is shown too.
            if (currentGun.isZoomed)
            {
                SceneEnv.machineGun.sceneObject.Visibility = ObjectVisibility.None;
                SceneEnv.missileLancher.sceneObject.Visibility = ObjectVisibility.None;
                SceneEnv.holeLauncher.sceneObject.Visibility = ObjectVisibility.None;
                SceneEnv.turrentGun.sceneObject.Visibility = ObjectVisibility.None;
                currentGun.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
            }

            else
            {
                SceneEnv.machineGun.sceneObject.Visibility = ObjectVisibility.None;
                SceneEnv.missileLancher.sceneObject.Visibility = ObjectVisibility.None;
                SceneEnv.holeLauncher.sceneObject.Visibility = ObjectVisibility.None;
                SceneEnv.turrentGun.sceneObject.Visibility = ObjectVisibility.None;
                currentGun.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
                currentGun.Aim.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
            }
            // The left stick moves gun and aim together in the horizontal plane. Stick Y maps to
            // -Z before the rotation by the gun's yaw, so pushing up moves the way the gun faces:
            // stick (0,1) with delta 3 and yaw 0 gives (0,0,-3).
            if (Engine.GamePadDevice.LeftStickPosition.X != 0 || Engine.GamePadDevice.LeftStickPosition.Y != 0)
            {

                if (!isMoving)
                {
                    isMoving = true;
                    delta = 3;
                }
                tempX = Engine.GamePadDevice.LeftStickPosition.X * delta;
                tempZ = Engine.GamePadDevice.LeftStickPosition.Y * delta;
                tempPosition = new Vector3(tempX, 0, -tempZ);
                tempPosition = Vector3.Transform(tempPosition, Matrix.CreateRotationY(currentGun.body.EulerRotation.Y));
                if (CheckCollwidBoundary(currentGun.body.Position + tempPosition))
                {
                    currentGun.body.Position += tempPosition;
                    currentGun.Aim.body.Position += tempPosition;
                }

            }

            // Aim speed while zoomed scales with FOV so a narrow view turns more slowly. At FOV 30
            // the step is 0.02 × 30 / 75 = 0.008 radians per frame, against 0.02 when not zoomed.
            if (currentGun.isZoomed)
            {
                aimMoveOffset = 0.02f * Engine.camera.FOV / 75;
            }
            else
                aimMoveOffset = 0.02f;
            // Left raises yaw and right lowers it; gun and aim always turn by the same amount so
            // they stay aligned.
            if (Engine.KeyBoardDevice.IsKeyDown(Keys.Left) || Engine.GamePadDevice.IsButtonDown(Buttons.RightThumbstickLeft))
            {
                currentGun.body.EulerRotation += new Vector3(0, aimMoveOffset, 0);
                currentGun.Aim.body.EulerRotation += new Vector3(0, aimMoveOffset, 0);
            }
            if (Engine.KeyBoardDevice.IsKeyDown(Keys.Right) || Engine.GamePadDevice.IsButtonDown(Buttons.RightThumbstickRight))
            {
                currentGun.body.EulerRotation -= new Vector3(0, aimMoveOffset, 0);
                currentGun.Aim.body.EulerRotation -= new Vector3(0, aimMoveOffset, 0);
            }

            // Engine.InvertY swaps which of Up and Down raises the pitch angle.
            if (Engine.InvertY == false)
            {
                if (Engine.KeyBoardDevice.IsKeyDown(Keys.Up) || Engine.GamePadDevice.IsButtonDown(Buttons.RightThumbstickUp))
                {
                    currentGun.body.EulerRotation += new Vector3(aimMoveOffset, 0, 0);
                    currentGun.Aim.body.EulerRotation += new Vector3(aimMoveOffset, 0, 0);
                }
                if (Engine.KeyBoardDevice.IsKeyDown(Keys.Down) || Engine.GamePadDevice.IsButtonDown(Buttons.RightThumbstickDown))
                {
                    currentGun.body.EulerRotation -= new Vector3(aimMoveOffset, 00, 0);
                    currentGun.Aim.body.EulerRotation -= new Vector3(aimMoveOffset, 0, 0);
                }
            }
            else
            {

                if (Engine.KeyBoardDevice.IsKeyDown(Keys.Up) || Engine.GamePadDevice.IsButtonDown(Buttons.RightThumbstickUp))
                {
                    currentGun.body.EulerRotation -= new Vector3(aimMoveOffset, 0, 0);
                    currentGun.Aim.body.EulerRotation -= new Vector3(aimMoveOffset, 0, 0);
                }
                if (Engine.KeyBoardDevice.IsKeyDown(Keys.Down) || Engine.GamePadDevice.IsButtonDown(Buttons.RightThumbstickDown))
                {
                    currentGun.body.EulerRotation += new Vector3(aimMoveOffset, 00, 0);
                    currentGun.Aim.body.EulerRotation += new Vector3(aimMoveOffset, 0, 0);
                }
            }

            // Pitch on both gun and aim is clamped to -1.4..-0.4 radians (about -80 to -23
            // degrees); yaw has no limit.
            currentGun.body.EulerRotation = new Vector3(MathHelper.Clamp(currentGun.body.EulerRotation.X, -1.4f, -.4f), currentGun.body.EulerRotation.Y, currentGun.body.EulerRotation.Z);
            currentGun.Aim.body.EulerRotation = new Vector3(MathHelper.Clamp(currentGun.Aim.body.EulerRotation.X, -1.4f, -.4f), currentGun.Aim.body.EulerRotation.Y, currentGun.Aim.body.EulerRotation.Z);

            // Both are refreshed after every pose change so the camera and bullets this frame use
            // the new transforms.
            if (currentGun != null) currentGun.UpdateWorld();
            if (currentGun.Aim != null) currentGun.Aim.UpdateWorld();
          
            // Single-shot guns set isfired only on a fresh Space or RightTrigger press with ammo
            // left, and Fire clears it again.
            if (!currentGun.isAutomatic)
            {
                if (Engine.KeyBoardDevice.WasKeyPressed(Keys.Space) || Engine.GamePadDevice.WasButtonPressed(Buttons.RightTrigger))
                {
                    if (currentGun.totalbullets > 0)
                    {
                        currentGun.isfired = true;
                        rotGun = false;
                    }
                   
                }
            }
            else
            {
                // Automatic guns keep isfired true while Space or the trigger is held and ammo
                // remains, and false otherwise.
                if (Engine.KeyBoardDevice.IsKeyDown(Keys.Space) || Engine.GamePadDevice.IsButtonDown(Buttons.RightTrigger))
                {
                    currentGun.isfired = false;
                    rotGun = true;
                    if (currentGun.totalbullets > 0)
                    {
                        currentGun.isfired = true;
                    }
                }
                else
                {
                    currentGun.isfired = false;
                }
            }
        }

        /// <summary>
        /// to Reset the camera and gun to origin position
        /// </summary>
        public void  Reset()
        {
            // Puts the current gun, machine gun, turret gun, missile launcher and the current aim
            // at (28,1200,828) with pitch -0.51, which lies inside HandleInput's clamp, and yaw
            // 3.08.
            currentGun.body.Position =new Vector3(28,1200,828);
            currentGun.body.EulerRotation = new Vector3(-.51f, 3.08f, 0);
            currentGun.UpdateWorld();
            SceneEnv.machineGun.body.Position =new Vector3(28,1200,828);
            SceneEnv.machineGun.body.EulerRotation = new Vector3(-.51f, 3.08f, 0);
            SceneEnv.machineGun.UpdateWorld();
            SceneEnv.turrentGun.body.Position = new Vector3(28, 1200, 828);
            SceneEnv.turrentGun.body.EulerRotation = new Vector3(-.51f, 3.08f, 0);
            SceneEnv.turrentGun.UpdateWorld();
            SceneEnv.missileLancher.body.Position =new Vector3(28,1200,828);
            SceneEnv.missileLancher.body.EulerRotation = new Vector3(-.51f, 3.08f, 0);
            SceneEnv.missileLancher.UpdateWorld();
            SceneEnv.machineGun.body.Position = new Vector3(28, 1200, 828);
            SceneEnv.machineGun.body.EulerRotation = new Vector3(-.51f, 3.08f, 0);
            SceneEnv.machineGun.UpdateWorld();
            currentGun.Aim.body.Position = new Vector3(28, 1200, 828);
            currentGun.Aim.body.EulerRotation = new Vector3(-.51f, 3.08f, 0);
            currentGun.Aim.UpdateWorld();

            
            // These offsets must be set before UpDateCamera, which reads them to place the eye and
            // look-at point.
            camOffset = new Vector3(0, 1, 1.25f);
            camLookOffset = new Vector3(0, -1, -25);
            UpDateCamera();
            // Leaves zoom at FOV 50 on the guns that track isZoomed, so the next HandleInput
            // starts unzoomed.
            Engine.camera.FOV = 50;
            currentGun.isZoomed = false;
            SceneEnv.machineGun.isZoomed = false;
            SceneEnv.missileLancher.isZoomed = false;
            SceneEnv.holeLauncher.isZoomed = false;
            // Only the current gun is shown here; HandleInput's visibility pass sets the other
            // models on the next frame.
            currentGun.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadows;
        }
        #endregion

       

        #endregion


    }
}
