/*
 * Draws the shop menus and builds the engine services, fonts, level list and menu textures that
 * the rest of the game uses. DrawShoppingScreens runs once per frame during the Shoppingscreen
 * state. It pulses the page arrows by changing the shared scale and blinkEnabled fields, then
 * draws prices, counts and button prompts for the page at selectedIndex. That same index also
 * selects the entry in Player.lstMachineItem. LoadEngine sets up the engine, camera, input devices
 * and fonts, and LoadLevelManager registers the first level and loads the menu artwork those
 * screens draw.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Effects;
using YEngine;
using SynapseGaming.LightingSystem.Rendering;
using SynapseGaming.LightingSystem.Effects.Deferred;

namespace CanyonViaduct
{
    public partial class TemplateGame : Game
    {
        private void DrawShoppingScreens()
        {
            // Nothing is drawn outside the shop state. SpriteBatch.Draw needs an open Begin, so
            // the caller must call SpriteBatch.Begin before this method and SpriteBatch.End after
            // it.
            if (gameState == GamePlayState.Shoppingscreen)
            {
                // The background fills a fixed 1280x720 rectangle, so it is not scaled to the
                // viewport the way the button prompts below are.
                Engine.SpriteBatch.Draw(backGroundTexture, new Rectangle(0, 0, 1280, 720), Color.White);
                // The arrows pulse by moving scale 0.01 per frame: up while blinkEnabled is false,
                // then down to about 0.75, then up again. A full cycle from 0.75 up to 1.0 and
                // back is roughly 50 frames. On the frame where blinkEnabled flips, the else
                // branch only toggles the flag, so the arrows are skipped for that one frame.
                if (!blinkEnabled)
                {
                    if (scale <= 1.0f)
                    {
                        scale += 0.01f;
                        // The right arrow is hidden on the last page. For example, with seven
                        // pages it does not appear when selectedIndex is 6. The left arrow is
                        // hidden on page 0, so the arrows only point where paging can go.
                        if (selectedIndex < SceneEnv.NoShoppingScreensPresent - 1)
                        Engine.SpriteBatch.Draw(rightArrowTex, new Vector2(1100f ,300f ), null, Color.White, 0f, Vector2.Zero, scale, SpriteEffects.None, 1f);
                        if (selectedIndex > 0)
                        Engine.SpriteBatch.Draw(leftArrowTex, new Vector2(100f, 300f), null, Color.White, 0f, Vector2.Zero, scale, SpriteEffects.None, 1f);

                    }
                    else
                        blinkEnabled = true;
                }
                else
                {
                    if (scale >= 0.75f)
                    {
                        scale -= 0.01f;
                        if (selectedIndex < SceneEnv.NoShoppingScreensPresent - 1)
                        Engine.SpriteBatch.Draw(rightArrowTex, new Vector2(1100f, 300f), null, Color.White, 0f, Vector2.Zero, scale, SpriteEffects.None, 1f);
                    if (selectedIndex > 0)
                        Engine.SpriteBatch.Draw(leftArrowTex, new Vector2(100f, 300f), null, Color.White, 0f, Vector2.Zero, scale, SpriteEffects.None, 1f);
                        }
                    else
                        blinkEnabled = false;
                }
                    // The item page and the money total are drawn on every shop frame, whichever
                    // way the arrows are pulsing.
                    DrawShoppingItemScreen();
                    Engine.SpriteBatch.DrawString(menuFont, "Money Left: $ " + Player.MoneyLeft, new Vector2(200, 50), Color.White);

                    // The B prompt appears only on page 2, and only once at least one slab exists.
                    // That matches the REPAIR label drawn for the same case further down.
                    if (selectedIndex == 2 && SceneEnv.lstslabs.Count > 0)
                    {
                        rect.X = Engine.GraphicsDevice.Viewport.Width / 2 - 245;
                        rect.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                        rect.Width = 40;
                        rect.Height = 40;
                        Engine.SpriteBatch.Draw(buttonTexture_B, rect, Color.White);
                    }
                    // The button prompts are 40x40 and sit 125 pixels above the bottom edge,
                    // placed around the horizontal centre. On a 1280x720 viewport, A sits at x
                    // 640, X at 885 and B at 395, all at y 595. Each text label is drawn just to
                    // the right of its icon.
                    rect.X = Engine.GraphicsDevice.Viewport.Width / 2;
                    rect.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                    rect.Width = 40;
                    rect.Height = 40;
                    Engine.SpriteBatch.Draw(buttonTexture_A, rect, Color.White);
                    rect.X = Engine.GraphicsDevice.Viewport.Width / 2 + 245;
                    rect.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                    rect.Width = 40;
                    rect.Height = 40;
                    Engine.SpriteBatch.Draw(buttonTexture_X, rect, Color.White);


                    pos.X = Engine.GraphicsDevice.Viewport.Width / 2 + 300;
                    pos.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                    Engine.SpriteBatch.DrawString(menuFont, "DONE", pos, Color.White);

                    // Details and the BUY-style label appear only while the current page's entry
                    // is marked selected. lstShoppingScreens and Player.lstMachineItem are both
                    // indexed by selectedIndex, so they must stay in the same order and have at
                    // least as many entries as the pages reached here.
                    if (lstShoppingScreens[selectedIndex].isSelected)
                    {
                        // Pages 0 and 1 hold purchasable guns. Before purchase they show the gun
                        // price and BUY. Once IsBought is set, they show the ammo price, BUY AMMO
                        // and the remaining bullet count.
                        if (selectedIndex < 2)
                        {
                            if (!Player.lstMachineItem[selectedIndex].IsBought)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Price: " + Player.lstMachineItem[selectedIndex].GunPrice, new Vector2(750, 270), Color.White);
                                pos.X = Engine.GraphicsDevice.Viewport.Width / 2 + 55;
                                pos.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                                Engine.SpriteBatch.DrawString(menuFont, "BUY", pos, Color.White);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Ammo: " + Player.lstMachineItem[selectedIndex].AmmunoPrice, new Vector2(750, 270), Color.White);
                                pos.X = Engine.GraphicsDevice.Viewport.Width / 2 + 55;
                                pos.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                                Engine.SpriteBatch.DrawString(menuFont, "BUY AMMO", pos, Color.White);

                                Engine.SpriteBatch.DrawString(menuFont, "Ammo Left: " + Player.lstMachineItem[selectedIndex].totalbullets, new Vector2(750, 475), Color.White);

                            }
                        }
                        else if (selectedIndex == 2)
                        {
                            // While moveLeft or moveRight is set, the descriptive text is left
                            // out, but the button label below is still drawn.
                            if (!moveLeft&&!moveRight)
                            {
                            if(SceneEnv.lstslabs.Count>=0)
                            {
                                // On the slab page, GunPrice is shown as the slab cost and
                                // AmmunoPrice as the repair cost. The same two fields therefore
                                // carry different meanings depending on the page.
                                Engine.SpriteBatch.DrawString(menuFont, "Slab Cost: " + Player.lstMachineItem[selectedIndex].GunPrice, new Vector2(730, 240), Color.White);
                                Engine.SpriteBatch.DrawString(menuFont, "Repair Cost: " + Player.lstMachineItem[selectedIndex].AmmunoPrice, new Vector2(730, 280), Color.White);
                                // The cast truncates the health shown, so 87.9 displays as 87.
                                Engine.SpriteBatch.DrawString(menuFont, "Bridge Health: " + (int)SceneEnv.SkyWalkHealth, new Vector2(450, 425), Color.White);
                            }
                                // The maxima in this and the later counters are literal text; this
                                // method does not compare the counts against them.
                                Engine.SpriteBatch.DrawString(menuFont, "No Of Slabs: " + Player.lstMachineItem[selectedIndex].noOfslabs + "(Max = 30)", new Vector2(450, 475), Color.White);

                            }
                            // REPAIR and the tower note are only offered once slabs exist. With no
                            // slabs, only Buy Slab is labelled, under the A prompt.
                            if (SceneEnv.lstslabs.Count > 0)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "One Tower required", new Vector2(730, 360), Color.White);
                                Engine.SpriteBatch.DrawString(menuFont, "to support 5 slabs", new Vector2(730, 400), Color.White);
                                pos.X = Engine.GraphicsDevice.Viewport.Width / 2 + 55;
                                pos.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                                Engine.SpriteBatch.DrawString(menuFont, "Buy Slab", pos, Color.White);
                                pos.X = Engine.GraphicsDevice.Viewport.Width / 2 - 190;
                                pos.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                                Engine.SpriteBatch.DrawString(menuFont, "REPAIR", pos, Color.White);
                            }
                            else
                            {

                                pos.X = Engine.GraphicsDevice.Viewport.Width / 2 + 55;
                                pos.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                                Engine.SpriteBatch.DrawString(menuFont, "Buy Slab", pos, Color.White);
                            }
                        }
                        else if (selectedIndex == 3)
                        {
                            // Page 3 covers bridge towers. It shows the tower price and the count
                            // of towers already bought, read from SceneEnv.
                            if (!moveLeft && !moveRight)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Price: " + Player.lstMachineItem[selectedIndex].GunPrice, new Vector2(730, 270), Color.White);
                                Engine.SpriteBatch.DrawString(menuFont, "One Bridge Required", new Vector2(730, 320), Color.White);
                                Engine.SpriteBatch.DrawString(menuFont, "For Every 5 Slabs", new Vector2(730, 370), Color.White);
                                Engine.SpriteBatch.DrawString(menuFont, "Bridge Towers: " + SceneEnv.NoOfBridgeTowersBought.ToString() + "(Max = 5)", new Vector2(525, 475), Color.White);
                            }
                            pos.X = Engine.GraphicsDevice.Viewport.Width / 2 + 55;
                            pos.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                            Engine.SpriteBatch.DrawString(menuFont, "BUY", pos, Color.White);
                        }
                        else if (selectedIndex == 4)
                        {
                            // Page 4 shows AmmunoPrice as its cost, next to the combined civilian
                            // health from SceneEnv.
                            if (!moveLeft && !moveRight)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Cost: " + Player.lstMachineItem[selectedIndex].AmmunoPrice, new Vector2(750, 270), Color.White);
                                Engine.SpriteBatch.DrawString(menuFont, "Civialian Health: " + SceneEnv.totalAvatarsHealth, new Vector2(550, 475), Color.White);
                            }
                            pos.X = Engine.GraphicsDevice.Viewport.Width / 2 + 55;
                            pos.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                            Engine.SpriteBatch.DrawString(menuFont, "BUY", pos, Color.White);
                        }
                        else if (selectedIndex == 5)
                        {
                            // Pages 5 and 6 follow the same layout. They show the item's GunPrice
                            // and the number of mini or long catwalks already bought.
                            if (!moveLeft && !moveRight)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Price: " + Player.lstMachineItem[selectedIndex].GunPrice, new Vector2(750, 270), Color.White);
                                Engine.SpriteBatch.DrawString(menuFont, "Mini-Catwalks: " + SceneEnv.NoOfSmallBridgesBought.ToString() + "(Max = 8)", new Vector2(525, 475), Color.White);
                            }
                            pos.X = Engine.GraphicsDevice.Viewport.Width / 2 + 55;
                            pos.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                            Engine.SpriteBatch.DrawString(menuFont, "BUY", pos, Color.White);
                        }
                        else if (selectedIndex == 6)
                        {
                            if (!moveLeft && !moveRight)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Price: " + Player.lstMachineItem[selectedIndex].GunPrice, new Vector2(750, 270), Color.White);
                                Engine.SpriteBatch.DrawString(menuFont, "Long Catwalks: " + SceneEnv.NoOfLongBridgesBought.ToString() + "(Max = 6)", new Vector2(525, 475), Color.White);
                            }
                            pos.X = Engine.GraphicsDevice.Viewport.Width / 2 + 55;
                            pos.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                            Engine.SpriteBatch.DrawString(menuFont, "BUY", pos, Color.White);
                        }
                    }
                    // armtab is given the same fixed position on every shop frame, whichever page
                    // is showing.
                    armtab.X = 350;
                    armtab.Y = 182;
                    
            }
        }

        #region Utility Methods


        /// <summary>
        /// Following Method Used To load scene objects
        /// </summary>
        private void LoadEffect(Model model, ref Matrix world, ref SceneObject sceneObject)
        {
            // The object updates automatically and starts at the given world transform. Matrix is
            // a struct, so the object keeps its own copy of that transform, and later edits to the
            // caller's world variable do not move it.
            sceneObject = new SceneObject(model)
            {
                UpdateType = UpdateType.Automatic,
                World = world

            };
            // Submitting the object hands it to the scene's object manager. Because sceneObject is
            // passed by ref, the caller's field ends up holding the same submitted instance.
            sceneInterface.ObjectManager.Submit(sceneObject);
        }

        void TemplateGame_VibrationChanged(object sender, EventArgs e)
        {
            // This handler forwards the current leftVibration and rightVibration values to
            // whichever device Engine.GamePadDevice refers to at that moment. When both are zero,
            // the motors are set to zero.
            if (leftVibration != 0.0f || rightVibration != 0.0f)
                Engine.GamePadDevice.SetVibration(leftVibration, rightVibration);
            else
                Engine.GamePadDevice.SetVibration(0.0f, 0.0f);
        }

        void UpdateVibration()
        {

        }

        private void LoadEngine()
        {
            // SetupEngine runs before any use of Engine.Services or Engine.Content further down in
            // this method.
            Engine.SetupEngine(graphics);
            // The camera starts 1200 units up and 800 units back along negative Z, looking at the
            // origin, which gives a raised overhead view of the scene.
            camera = new Camera(new Vector3(0.0f, 1200f, -800f), new Vector3(0.0f, 0.0f, 0.0f));
            // Each device and manager is registered under its own type, so other components can
            // fetch the shared instance from Engine.Services instead of holding a field.
            Engine.Services.AddService(typeof(YEngine.Camera), camera);
            keyboardDevice = new KeyboardDevice();
            Engine.Services.AddService(typeof(YEngine.KeyboardDevice), keyboardDevice);



            gamePadDevice = new GamepadDevice(PlayerIndex.One);

            Engine.Services.AddService(typeof(YEngine.GamepadDevice), gamePadDevice);

            Engine.GamePadDevice = gamePadDevice;
            Engine.KeyBoardDevice = keyboardDevice;
            // All six fonts are loaded here. Only menuFont, ScreenFont and FPSFont are passed to
            // FontManager; bigFont, hudFont and howToPlayFont are kept only in their fields.
            menuFont = Engine.Content.Load<SpriteFont>(@"Content/Fonts/MenuFont"); //Added For  Menu
            bigFont = Engine.Content.Load<SpriteFont>(@"Content/Fonts/BigFont");
            screenFont = Engine.Content.Load<SpriteFont>(@"Content/Fonts/ScreenFont");
            fpsFont = Engine.Content.Load<SpriteFont>(@"Content/Fonts/FPSFont");
            hudFont = Engine.Content.Load<SpriteFont>(@"Content/Fonts/hudFont");
            howToPlayFont = Engine.Content.Load<SpriteFont>(@"Content/Fonts/HowToPlay");
            // The manager is registered before the two named fonts are added. Anything that looks
            // it up gets this same instance.
            fntMgr = new FontManager(ref menuFont);
            Engine.Services.AddService(typeof(YEngine.FontManager), fntMgr);
            fntMgr.Add("ScreenFont", ref screenFont);
            fntMgr.Add("FPSFont", ref fpsFont);

            // device is a shortcut to the graphics device that SetupEngine was given.
            device = graphics.GraphicsDevice;
            //...........Added For  Player 1...........
            gamePadDevice1 = new GamepadDevice(PlayerIndex.One);
            // From here on, Engine.GamePadDevice, which the vibration handler also uses, refers to
            // gamePadDevice1. The devices for players two to four are created but not assigned to
            // any Engine property.
            Engine.GamePadDevice = gamePadDevice1;
            //...........Added For  Player 2...........
            gamePadDevice2 = new GamepadDevice(PlayerIndex.Two);
            //...........Added For  Player 3...........
            gamePadDevice3 = new GamepadDevice(PlayerIndex.Three);
            //...........Added For  Player 4...........
            gamePadDevice4 = new GamepadDevice(PlayerIndex.Four);
        }

        private void LoadLevelManager()
        {
            // The level manager gets the game instance. The global "score" integer is seeded at 0
            // before any level is added.
            levelManager = new LevelManager(this);
            GlobalVariablePool.Add<int>("score", 0);
            // level1 is registered as level number 1, positioned at the origin.
            level1 = new Level("level1", 1, Vector3.Zero);
            levelManager.AddLevel(level1);
            // These three fields load the same asset name. ContentManager caches assets by name,
            // so all three refer to one shared Texture2D.
            backGroundTexture = Engine.Content.Load<Texture2D>(@"Content/gc_menu_screens/gc_blankmenu_v001");
            Levelendscreen = Engine.Content.Load<Texture2D>(@"Content/gc_menu_screens/gc_blankmenu_v001");
            introScreenTex = Engine.Content.Load<Texture2D>(@"Content/gc_menu_screens/gc_blankmenu_v001");
            Optionsmenu = Engine.Content.Load<Texture2D>(@"Content/gc_menu_screens/gc_optionsmenu_v001");
            Settings = Engine.Content.Load<Texture2D>(@"Content/gc_menu_screens/gc_settingsmenu_v001");
            MainBack = Engine.Content.Load<Texture2D>(@"Content/gc_menu_screens/gc_mainmenu_v001");
            Mainmenu = Engine.Content.Load<Texture2D>(@"Content/gc_menu_screens/gc_mainmenu2_v001");
            howtoplay = Engine.Content.Load<Texture2D>(@"Content/gc_menu_screens/gc_howtoplay_v001");
            buttonTexture_A = Engine.Content.Load<Texture2D>(@"Content/Buttons/A");
            buttonTexture_X = Engine.Content.Load<Texture2D>(@"Content/Buttons/X");
            scriptScreenTex1 = Engine.Content.Load<Texture2D>(@"Content/gc_menu_screens/caption_screen1");
            scriptScreenTex2 = Engine.Content.Load<Texture2D>(@"Content/gc_menu_screens/caption_screen2");
            scriptScreenTex3 = Engine.Content.Load<Texture2D>(@"Content/gc_menu_screens/caption_screen3");
            // Pausing is enabled only after the level and all menu textures are loaded.
            levelManager.isPauseingEnabled = true;
        }
        #endregion

    }
}
