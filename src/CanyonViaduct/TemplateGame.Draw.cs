/*
 * Renders each frame in layers. First comes an optional 3D pass through the lighting system's
 * scene interface, with skybox and particles. Then one deferred, alpha-blended sprite batch draws
 * the video, loading spinner, menus, HUD and the full-screen screens chosen by gameState. Last, it
 * resets the device states that the sprite batch changed, so the next 3D pass starts from
 * defaults. Draw also moves some animation state forward: it writes shared fields such as rect,
 * pos, RotationAngle and the attack-blink counters, and changes SceneEnv flags.
 * Draw3DModel_Transparent and RenderMeshes draw a scene object's meshes directly with a lighting
 * effect, alpha-blended and without depth testing.
 */
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Graphics.PackedVector;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using System;
using YEngine;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Rendering;
using SynapseGaming.LightingSystem.Effects.Forward;
using DPSF;
using DPSF.ParticleSystems;

namespace CanyonViaduct
{
    public partial class TemplateGame : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Draws the current frame. When the loading screen is displayed, all
        /// of the standard rendering regions are bypassed due to the lengthy
        /// time required to draw the world. When the loading screen can be
        /// hidden, normal game rendering resumes.
        /// </summary>
        /// <param name="gameTime"></param>
        protected override void Draw(GameTime gameTime)
        {
            // Until the splash component reports completion, only the components draw; none of the
            // game's own rendering or animation counters run.
            if (!SplashScreenGameComponent.DisplayComplete)
            {
                base.Draw(gameTime);
                return;
            }
            // When the window isn't active the screen is cleared to a flat colour and the frame
            // ends here, so the spinner, score popup and blink counters stay frozen until focus
            // returns.
            if (!IsActive)
            {
                Engine.GraphicsDevice.Clear(Color.DarkSlateGray);
                base.Draw(gameTime);
                return;
            }
            {
                // The 3D world is drawn only during active play on the menu level's scene: its
                // Menu state must be visible, the engine in Game state, gameplay in Run, and the
                // level manager past its start screen.
                if (level1[LevelStatesList.Menu].Visible && Engine.StateOfGame == StateOfGame.Game && gameState == GamePlayState.Run
                    && levelManager.levelManagerState != LevelManagerState.StartScreen)
                {
                    // Prepares the scene state for the next frame of rendering
                    // passing in the view, projection matrices, screen buffers, and scene environment
                    // settings. The view and projection matrices are provided by the standard
                    // CameraComponent in use. The buffer composition is optional.
                    sceneState.BeginFrameRendering(camera.ViewMatrix, camera.ProjectionMatrix, gameTime, environment, frameBuffers,
                                                 true);

                    // BeginFrameRendering passes the current frames SceneState to the
                    // render manager for this stage in processing.
                    sceneInterface.BeginFrameRendering(sceneState);

                    // Render the scene!
                    sceneInterface.RenderManager.Render();
                    skyBox.Draw();

                    // Finalizes the rendering state and passes any
                    // visibility information needed for off-scene rendering (i.e. shadow maps
                    // or reflections in water)
                    sceneInterface.EndFrameRendering();

                    // Informs the SceneState that the frame render process has been completed.
                    // This clears cached numbers and properly resets the rendering pipeline.
                    sceneState.EndFrameRendering();

                    //Draw the particlesystem - Ensure to call after sceneInterface.EndFrameRendering();
                    SceneEnv.DrawParticleSystem();
                }
                // One batch holds every 2D element of the frame. With Deferred sorting, sprites
                // are drawn in the order the calls are made, so the order of the blocks below is
                // the stacking order and later blocks cover earlier ones. The layer depth
                // arguments passed further down don't change that order.
                Engine.SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

                if (gameState == GamePlayState.FlashScreen)
                {
                    // The video texture is fetched only while the player reports Playing; in any
                    // other media state GetTexture isn't called.
                    if (videoPlayer.State == MediaState.Playing)
                    {
                        Engine.SpriteBatch.Draw(videoPlayer.GetTexture(), rectangle, Color.White);
                    }
                }

                #region Thread Drawing - LoadingScreen
                // While threadFlag is set, a full-screen background, threadMessage and a spinning
                // icon are drawn as the loading screen.
                if (threadFlag)
                {
                    Engine.SpriteBatch.Draw(backGroundTexture, rectangle, Color.White);
                    Engine.SpriteBatch.DrawString(menuFont, threadMessage, loadingTextPos, Color.White);
                    // The icon turns about its (128,128) origin at 0.3 scale, and its rotation is
                    // RotationAngle hundredths of a radian. After 20 loading frames RotationAngle
                    // is 100 and the icon has turned 1 radian.
                    Engine.SpriteBatch.Draw(loadingTex, new Vector2(725, 340), null, Color.WhiteSmoke, RotationAngle * 0.01f, new Vector2(128, 128), 0.3f, SpriteEffects.None, 0.0f);


                    // The angle advances once per drawn frame, not per elapsed time, so the spin
                    // speed follows the frame rate: 5 units is 0.05 radians a frame.
                    RotationAngle += 5.0f;
                }
                #endregion

                #region In-Game Sprites

                // The menu system draws only when nothing is loading, gameplay is in Menu, Run or
                // StartScreen, and the level manager is still on its start screen.
                if (!threadFlag && ((gameState == GamePlayState.Menu || gameState == GamePlayState.Run)
                    || gameState == GamePlayState.StartScreen)
                    && levelManager.levelManagerState == LevelManagerState.StartScreen)
                {
                    levelManager.MenuSystem.Draw();
                }

                // The exit confirmation is drawn by the level manager over whatever screen the
                // blocks above produced.
                if (LevelManager.confirmExit)
                {
                    levelManager.Draw();
                }

                if (Guide.IsTrialMode)
                {
                    // In trial mode the trial notice appears only while the main menu screen is
                    // the active, visible screen and gameplay is in the Menu state. It sits 25
                    // pixels above the bottom-left corner of the safe area.
                    if (levelManager.MenuSystem.ActiveScreen == levelManager.MenuSystem.MenuScreens[(int)Index.Menu] && gameState == GamePlayState.Menu
                        && levelManager.MenuSystem.ActiveScreen.windowState == WindowState.Visible)
                    {
                        Engine.SpriteBatch.DrawString(menuFont, trailModeMsg,
                            new Vector2(Engine.SafeArea.Left, Engine.SafeArea.Bottom - 25), Color.Yellow);
                    }
                }

                #endregion

                if (gameState == GamePlayState.LevelEndScreen)
                {
                    // The background uses a fixed 1280x720 rectangle while the buttons are placed
                    // from the viewport size. On a 1280x720 viewport the A icon lands at
                    // (640,595), CONTINUE at (695,595), the X icon at (915,595) and SHOP at
                    // (970,595).
                    Engine.SpriteBatch.Draw(Levelendscreen, new Rectangle(0, 0,1280, 720), Color.White);
                    Engine.SpriteBatch.DrawString(bigFont, SceneEnv.LevelEndFailMessage, new Vector2(300, 320), Color.White);

                    // rect and pos are shared scratch fields, so each screen sets every field it
                    // uses before drawing; values left by another screen don't carry over.
                    rect.X = Engine.GraphicsDevice.Viewport.Width / 2;
                    rect.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                    rect.Width = 40;
                    rect.Height = 40;
                    Engine.SpriteBatch.Draw(buttonTexture_A, rect, Color.White);

                    pos.X = Engine.GraphicsDevice.Viewport.Width / 2 + 55;
                    pos.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                    Engine.SpriteBatch.DrawString(menuFont, "CONTINUE", pos, Color.White);

                    rect.X = Engine.GraphicsDevice.Viewport.Width / 2 + 275;
                    rect.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                    rect.Width = 40;
                    rect.Height = 40;
                    Engine.SpriteBatch.Draw(buttonTexture_X, rect, Color.White);

                    pos.X = Engine.GraphicsDevice.Viewport.Width / 2 + 330;
                    pos.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                    Engine.SpriteBatch.DrawString(menuFont, "SHOP", pos, Color.White);
                }

                if (gameState == GamePlayState.StartTransition && isDrawTrasitionTexture)
                {
                    // The transition texture is tinted by bgcolor and uses rectangle, the
                    // full-viewport size set in LoadContent, as its source region.
                    Engine.SpriteBatch.Draw(transitionTexture, Vector2.Zero, rectangle, bgcolor, 0, Vector2.Zero, 1, SpriteEffects.None, 1f);

                    Engine.SpriteBatch.DrawString(menuFont, "", Vector2.Zero, Color.Black);
                }

                // The HUD draws in Run state once the level manager has left its start screen.
                // This is the 3D pass's condition without the menu-level and engine-state checks.
                if (gameState == GamePlayState.Run && levelManager.levelManagerState != LevelManagerState.StartScreen)
                {
                    if (SceneEnv.level1FinishSceneStarted)
                    {
                        Engine.SpriteBatch.DrawString(bigFont, "Great! Amazing Job!", new Vector2(420, 200), Color.White);
                    }
                    // Money and level sit 150 pixels left of the safe area's right edge, at 130
                    // and 80 pixels above its bottom.
                    Engine.SpriteBatch.DrawString(hudFont, "   $ " + Player.MoneyLeft,
                        new Vector2(Engine.SafeArea.Right - 150, Engine.SafeArea.Bottom - 130), Color.White);

                    // currentLevel counts from zero, so a value of 0 shows as Level: 1.
                    Engine.SpriteBatch.DrawString(hudFont, "Level: " + (SceneEnv.currentLevel + 1).ToString(),
                        new Vector2(Engine.SafeArea.Right - 150, Engine.SafeArea.Bottom - 80), Color.White);

                    // selectedWeapon has to be a valid index into lstAvailableWeapons; Draw has no
                    // catch, so an out-of-range index throws out of Draw.
                    Engine.SpriteBatch.Draw(Player.lstAvailableWeapons[Player.selectedWeapon].ammunoTex, SceneEnv.gunAmmunitionTexRec, Color.White);
                    Engine.SpriteBatch.DrawString(hudFont, " :" + Player.lstAvailableWeapons[Player.selectedWeapon].totalbullets.ToString(),
                        new Vector2(260, 130), Color.White);

                    Engine.SpriteBatch.Draw(SceneEnv.zombiesCountTex, SceneEnv.zombiesTexRect, Color.White);

                    // The counter reads kills over target: 3 kills with a target of 10 shows "
                    // :3/10".
                    Engine.SpriteBatch.DrawString(hudFont, " :" + SceneEnv.NoofEnemyshots.ToString() + "/" + SceneEnv.enemiesTobeKilled.ToString(),
                        new Vector2(300, 540), Color.White);

                    if (SceneEnv.AllWeaponsAmmoDone)
                    {
                        Engine.SpriteBatch.DrawString(bigFont, "Ammo is Over", new Vector2(460, 320), Color.Red);
                    }

                    // The score popup is animated here once per drawn frame. Its scale grows by
                    // 0.1 until it passes 1.0, then shrinks by 0.05 until it is 0.5 or below, when
                    // the popup is switched off and the direction reset. Starting from 0.5 it
                    // takes about 6 frames to grow past 1.0 and about 12 more to shrink back.
                    if (SceneEnv.showScore)
                    {
                        if (SceneEnv.showScoreUp == false)
                        {
                            SceneEnv.showScoreScale += 0.1f;
                            if (SceneEnv.showScoreScale > 1.0f)
                                SceneEnv.showScoreUp = true;
                        }
                        else
                        {
                            SceneEnv.showScoreScale -= 0.05f;
                            if (SceneEnv.showScoreScale <= 0.5f)
                            {
                                SceneEnv.showScoreUp = false;
                                SceneEnv.showScore = false;
                            }
                        }

                        // With scorePlusAdded set, the score is drawn with a leading plus at the
                        // fixed screen point scorePosition. Otherwise the text follows a point 10
                        // units above score3DPostion, projected from world to screen space each
                        // frame.
                        if (SceneEnv.scorePlusAdded)
                        {
                            Engine.SpriteBatch.DrawString(menuFont, "+" + SceneEnv.scoreString, SceneEnv.scorePosition, Color.White,
                        0, Vector2.Zero, SceneEnv.showScoreScale, SpriteEffects.None, 1);
                        }
                        else
                        {
                            Engine.SpriteBatch.DrawString(menuFont, SceneEnv.scoreString, YEngineUtilities.Convert3DTo2D(SceneEnv.score3DPostion + new Vector3(0, 10, 0)),
                                Color.White, 0, Vector2.Zero, SceneEnv.showScoreScale, SpriteEffects.None, 1);
                        }
                    }

                    // The three themes share one blink routine and differ in how many avatars they
                    // check and how many health bars they draw: Easy one, Expert two, Killer
                    // three.
                    if (SceneEnv.gameTheme == GameTheme.Easy)
                    {
                        if (SceneEnv.IsAvatarUnderAttack)
                        {
                            // aHealthCheck hides the attack sprite, and aHealthIncr counts frames
                            // under attack. The hide flag is set when the counter hits a multiple
                            // of 5 and cleared only on a multiple of 10. From 0, the sprite shows
                            // for counts 0 to 4, hides for 5 to 10, shows for 11 to 14 and hides
                            // for 15 to 20. Neither avatar sprite is drawn on hidden frames.
                            if (aHealthCheck)
                            {
                                if (aHealthIncr % 10 == 0)
                                    aHealthCheck = false;
                            }
                            else
                                Engine.SpriteBatch.Draw(avatarAttackTex, SceneEnv.avaTexRec, Color.White);

                            aHealthIncr++;

                            if (aHealthIncr % 5 == 0)
                                aHealthCheck = true;


                            // After more than moveScale (100) frames the flag is cleared. The next
                            // frame takes the else branch, draws the normal avatar and resets the
                            // counter to 0 for the next attack.
                            if (aHealthIncr > moveScale)
                                SceneEnv.IsAvatarUnderAttack = false;
                        }
                        else
                        {
                            Engine.SpriteBatch.Draw(avatarTex, SceneEnv.avaTexRec, Color.White);
                            aHealthIncr = 0;
                        }

                        SceneEnv.DrawHealth();
                    }
                    else if (SceneEnv.gameTheme == GameTheme.Expert)
                    {
                        // Expert starts the blink for the first two avatars only, but once the
                        // counter passes moveScale it clears all three attack flags.
                        if (SceneEnv.IsAvatarUnderAttack || SceneEnv.IsAvatarOneUnderAttack)
                        {
                            if (aHealthCheck)
                            {
                                if (aHealthIncr % 10 == 0)
                                    aHealthCheck = false;
                            }
                            else
                                Engine.SpriteBatch.Draw(avatarAttackTex, SceneEnv.avaTexRec, Color.White);

                            aHealthIncr++;

                            if (aHealthIncr % 5 == 0)
                                aHealthCheck = true;


                            if (aHealthIncr > moveScale)
                            {
                                SceneEnv.IsAvatarUnderAttack = false;
                                SceneEnv.IsAvatarOneUnderAttack = false;
                                SceneEnv.IsAvatarTwoUnderAttack = false;
                            }
                        }
                        else
                        {
                            Engine.SpriteBatch.Draw(avatarTex, SceneEnv.avaTexRec, Color.White);
                            aHealthIncr = 0;
                        }

                        SceneEnv.DrawHealth();
                        SceneEnv.DrawHealthOne();
                    }
                    else if (SceneEnv.gameTheme == GameTheme.Killer)
                    {
                        // Killer starts the blink for any of the three avatars; the timing is the
                        // same as above.
                        if (SceneEnv.IsAvatarUnderAttack || SceneEnv.IsAvatarOneUnderAttack || SceneEnv.IsAvatarTwoUnderAttack)
                        {
                            if (aHealthCheck)
                            {
                                if (aHealthIncr % 10 == 0)
                                    aHealthCheck = false;
                            }
                            else
                                Engine.SpriteBatch.Draw(avatarAttackTex, SceneEnv.avaTexRec, Color.White);

                            aHealthIncr++;

                            if (aHealthIncr % 5 == 0)
                                aHealthCheck = true;


                            if (aHealthIncr > moveScale)
                            {
                                SceneEnv.IsAvatarUnderAttack = false;
                                SceneEnv.IsAvatarOneUnderAttack = false;
                                SceneEnv.IsAvatarTwoUnderAttack = false;
                            }
                        }
                        else
                        {
                            Engine.SpriteBatch.Draw(avatarTex, SceneEnv.avaTexRec, Color.White);
                            aHealthIncr = 0;
                        }

                        SceneEnv.DrawHealth();
                        SceneEnv.DrawHealthOne();
                        SceneEnv.DrawHealthTwo();
                    }

                    // The skywalk icon and its health bar are drawn only while lstslabs holds at
                    // least one slab.
                    if (SceneEnv.lstslabs.Count > 0)
                    {
                        Engine.SpriteBatch.Draw(skywalkTex, SceneEnv.skywalkTexRec, Color.White);
                        SceneEnv.DrawSkyWalkHealth();
                    }
                }

                if (gameState == GamePlayState.LevelRestart)
                {
                    // The retry screen reuses the intro background and puts one A/CONTINUE prompt
                    // in the same place as on the level-end screen.
                    Engine.SpriteBatch.Draw(introScreenTex, new Rectangle(0, 0, 1280, 720), Color.White);
                    Engine.SpriteBatch.DrawString(bigFont, "Try Again?", new Vector2(460, 320), Color.Red);
                    rect.X = Engine.GraphicsDevice.Viewport.Width / 2;
                    rect.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                    rect.Width = 40;
                    rect.Height = 40;
                    Engine.SpriteBatch.Draw(buttonTexture_A, rect, Color.White);

                    pos.X = Engine.GraphicsDevice.Viewport.Width / 2 + 55;
                    pos.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                    Engine.SpriteBatch.DrawString(menuFont, "CONTINUE", pos, Color.White);
                }

                if (gameState == GamePlayState.IntroScreen)
                {
                    // The story is nine lines of menuFont text starting at x 340, placed 40 pixels
                    // apart from y 200 to y 520.
                    Engine.SpriteBatch.Draw(introScreenTex, new Rectangle(0, 0, 1280, 720), Color.White);
                    rect.X = Engine.GraphicsDevice.Viewport.Width / 2;
                    rect.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                    rect.Width = 40;
                    rect.Height = 40;
                    Engine.SpriteBatch.Draw(buttonTexture_A, rect, Color.White);

                    pos.X = Engine.GraphicsDevice.Viewport.Width / 2 + 55;
                    pos.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                    Engine.SpriteBatch.DrawString(menuFont, "CONTINUE", pos, Color.White);

                    Engine.SpriteBatch.DrawString(menuFont, "For centuries many tried to build bridges",
                                new Vector2(340, 200),
                                Color.White);
                    Engine.SpriteBatch.DrawString(menuFont, "across this canyon. Their attempts were",
                                new Vector2(340, 240),
                                Color.White);
                    Engine.SpriteBatch.DrawString(menuFont, "unsuccessful due to the rising zombies and",
                                new Vector2(340, 280),
                                Color.White);
                    Engine.SpriteBatch.DrawString(menuFont, "were forced to abandon the projects. You",
                                new Vector2(340, 320),
                                Color.White);
                    Engine.SpriteBatch.DrawString(menuFont, "play as the Chief of this doomed project,",
                                new Vector2(340, 360),
                                Color.White);
                    Engine.SpriteBatch.DrawString(menuFont, "whose job is to kill zombies, earn bounty",
                                new Vector2(340, 400),
                                Color.White);
                    Engine.SpriteBatch.DrawString(menuFont, "and construct the Viaduct to take civilians",
                                new Vector2(340, 440),
                                Color.White);
                    Engine.SpriteBatch.DrawString(menuFont, "to other rim. Can you finish this long",
                                new Vector2(340, 480),
                                Color.White);
                    Engine.SpriteBatch.DrawString(menuFont, "ominous project?",
                                new Vector2(340, 520),
                                Color.White);
                }

                if (gameState == GamePlayState.ScriptScreen)
                {
                    // The background is one of three images chosen by theme; for any other theme
                    // value no background is drawn, but the Continue prompt still is.
                    if (SceneEnv.gameTheme == GameTheme.Easy)
                    {
                        Engine.SpriteBatch.Draw(scriptScreenTex1, new Rectangle(0, 0, 1280, 720), Color.White);
                    }
                    else if (SceneEnv.gameTheme == GameTheme.Expert)
                    {
                        Engine.SpriteBatch.Draw(scriptScreenTex2, new Rectangle(0, 0, 1280, 720), Color.White);
                    }
                    else if (SceneEnv.gameTheme == GameTheme.Killer)
                    {
                        Engine.SpriteBatch.Draw(scriptScreenTex3, new Rectangle(0, 0, 1280, 720), Color.White);
                    }
                    // This prompt is anchored to the right edge: on a 1280x720 viewport the A icon
                    // is at (980,595) and the label at (1040,595).
                    rect.X = Engine.GraphicsDevice.Viewport.Width - 300;
                    rect.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                    rect.Width = 40;
                    rect.Height = 40;
                    Engine.SpriteBatch.Draw(buttonTexture_A, rect, Color.White);

                    pos.X = Engine.GraphicsDevice.Viewport.Width - 240;
                    pos.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                    Engine.SpriteBatch.DrawString(menuFont, "Continue", pos, Color.White);
                }

                // Shopping screens are drawn on every frame that reaches the batch, after the
                // screens above, so their sprites cover those.
                DrawShoppingScreens();

                if (gameState == GamePlayState.EndScreen)
                {
                    Engine.SpriteBatch.Draw(backGroundTexture, new Rectangle(0, 0, 1280, 720), Color.White);
                    Engine.SpriteBatch.DrawString(bigFont, "CONGRATUATIONS!!!", new Vector2(340, 200), Color.White);

                    rect.X = Engine.GraphicsDevice.Viewport.Width / 2;
                    rect.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                    rect.Width = 40;
                    rect.Height = 40;
                    Engine.SpriteBatch.Draw(buttonTexture_A, rect, Color.White);

                    pos.X = Engine.GraphicsDevice.Viewport.Width / 2 + 55;
                    pos.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                    Engine.SpriteBatch.DrawString(menuFont, "CONTINUE", pos, Color.White);
                }

                // The frame-rate counter is the last sprite call, so it appears above everything
                // else in the batch.
                fps.Draw();
            }

            // The batch is ended before the device reset below, because SpriteBatch leaves its own
            // blend, depth, rasterizer and sampler states on the device.
            Engine.SpriteBatch.End();// End                       

            // blendSubtract is given subtractive colour and alpha functions each frame; only its
            // BlendFactor is copied to the device, whose blend state is set to Opaque.
            blendSubtract.ColorSourceBlend = Blend.One;
            blendSubtract.ColorDestinationBlend = Blend.Zero;
            blendSubtract.ColorBlendFunction = BlendFunction.Subtract;

            blendSubtract.AlphaSourceBlend = Blend.One;
            blendSubtract.AlphaDestinationBlend = Blend.Zero;
            blendSubtract.AlphaBlendFunction = BlendFunction.Subtract;

            // These lines put the device back to the defaults 3D drawing expects: opaque blending,
            // depth testing on, counter-clockwise culling, and linear wrap sampling on samplers 0
            // and 1. Without them the next frame's 3D pass would inherit the sprite states,
            // including depth testing switched off.
            Engine.GraphicsDevice.BlendState = BlendState.Opaque;
            Engine.GraphicsDevice.BlendFactor = blendSubtract.BlendFactor;

            Engine.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            Engine.GraphicsDevice.RasterizerState = RasterizerState.CullCounterClockwise;
            Engine.GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;
            Engine.GraphicsDevice.SamplerStates[1] = SamplerState.LinearWrap;

            // base.Draw runs after the sprite batch, so any drawable components draw over the
            // game's own output.
            base.Draw(gameTime);
        }

        /// <summary>
        /// Draws a scene object's meshes over the existing image. Depth testing is turned off and
        /// alpha blending on, so the object neither hides nor is hidden by other geometry;
        /// afterwards the states go back to Opaque and Default. A null object or effect draws
        /// nothing, and any exception is caught and discarded.
        /// </summary>
        public void Draw3DModel_Transparent(SceneObject sceneObject, LightingEffect effect, Matrix view, Matrix proj)
        {
            try
            {
                if ((sceneObject != null) && (effect != null))
                {
                    effect.Projection = proj;
                    effect.View = view;

                    effect.GraphicsDevice.DepthStencilState = DepthStencilState.None;
                    effect.GraphicsDevice.BlendState = BlendState.AlphaBlend;

                    RenderMeshes(sceneObject.RenderableMeshes, sceneObject.World, effect);

                    effect.GraphicsDevice.BlendState = BlendState.Opaque;
                    effect.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Binds each mesh's index and vertex buffers, then applies every pass of the effect's
        /// current technique and draws the mesh's triangle list. Each draw starts at ElementStart,
        /// is offset by VertexBase, and spans VertexCount vertices and PrimitiveCount triangles.
        /// techniqueCount holds the pass count, read once before the loop. An exception ends the
        /// loop and is dropped without a report.
        /// </summary>
        public void RenderMeshes(RenderableMeshCollection meshes, Matrix world, LightingEffect effect)
        {
            try
            {
                // Get total number of rendering passes for this effect
                int techniqueCount = effect.CurrentTechnique.Passes.Count;

                for (int m = 0; m < meshes.Count; m++)
                {
                    effect.GraphicsDevice.Indices = meshes[m].IndexBuffer;
                    effect.GraphicsDevice.SetVertexBuffer(meshes[m].VertexBuffer);

                    for (int t = 0; t < techniqueCount; t++)
                    {
                        EffectPass pass = effect.CurrentTechnique.Passes[t];
                        pass.Apply();
                        effect.GraphicsDevice.DrawIndexedPrimitives(PrimitiveType.TriangleList, meshes[m].VertexBase, 0, meshes[m].VertexCount, meshes[m].ElementStart, meshes[m].PrimitiveCount);
                    }
                }
            }
            catch (Exception)
            {
            }
        }       
                   
    }
}
