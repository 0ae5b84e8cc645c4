/*
 * Runs the between-levels shop, called once per frame. Shopping reads left and right input to
 * start a horizontal slide between item screens. It also reads the B, A and X buttons (and the R,
 * L, A and C keys) to heal slabs, buy or restock items, or leave for the next level.
 * MoveShoppingItemScreen advances any slide and changes selectedIndex only when the slide ends.
 * DrawShoppingItemScreen renders whichever screen is flagged as selected. The three methods share
 * selectedIndex, the moveLeft and moveRight flags, their pixel offsets, and the isSelected flags
 * kept in step on both Player.lstMachineItem and lstShoppingScreens.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SynapseGaming.LightingSystem.Core;
using YEngine;

namespace CanyonViaduct
{
	public partial class TemplateGame : Game
    {
        #region Shopping
        /// <summary>
        /// Per-frame shop input handler. Every purchase branch charges Player.MoneyLeft only after
        /// its affordability check passes. Any refusal plays the same beep sound and changes
        /// nothing.
        /// </summary>
        private void Shopping()
        {
            #region Shopping state
            // New navigation input is ignored while a slide is running, so a second press cannot
            // queue another move.
            if ((moveLeft == false) && (moveRight == false))
            {
                // Moving right to the next screen sets moveLeft, because the screens themselves
                // travel toward negative X to bring the next one into view. R is tested before L,
                // so R wins if both are pressed in the same frame.
                if ((Engine.KeyBoardDevice.WasKeyPressed(Keys.R) == true) || (Engine.GamePadDevice.WasButtonPressed(Buttons.DPadRight) == true) || (Engine.GamePadDevice.WasButtonPressed(Buttons.LeftThumbstickRight) == true))
                {
                    // The flags are cleared and then set again on the same selectedIndex, so they
                    // stay on the current screen. The index is only changed later, when
                    // MoveShoppingItemScreen finishes the slide.
                    Player.lstMachineItem[selectedIndex].isSelected = false;
                    lstShoppingScreens[selectedIndex].isSelected = false;
                    // The last valid screen is NoShoppingScreensPresent - 1. For example, with 7
                    // screens present, index 6 cannot move further right and beeps instead.
                    if (selectedIndex < SceneEnv.NoShoppingScreensPresent - 1)
                    {
                        moveLeft = true;
                    }
                    else
                    {
                        Engine.GameSound.SoundName = "beep_sound_1";
                        Engine.GameSound.PlaySound();
                    }
                    Player.lstMachineItem[selectedIndex].isSelected = true;
                    lstShoppingScreens[selectedIndex].isSelected = true;
                }
                else if ((Engine.KeyBoardDevice.WasKeyPressed(Keys.L) == true) || (Engine.GamePadDevice.WasButtonPressed(Buttons.DPadLeft) == true) || (Engine.GamePadDevice.WasButtonPressed(Buttons.LeftThumbstickLeft) == true))
                {
                    Player.lstMachineItem[selectedIndex].isSelected = false;
                    lstShoppingScreens[selectedIndex].isSelected = false;
                    // Index 0 is the leftmost screen, so moving left from there beeps instead of
                    // starting a slide.
                    if (selectedIndex > 0)
                    {
                        moveRight = true;
                    }
                    else
                    {
                        Engine.GameSound.SoundName = "beep_sound_1";
                        Engine.GameSound.PlaySound();
                    }
                    Player.lstMachineItem[selectedIndex].isSelected = true;
                    lstShoppingScreens[selectedIndex].isSelected = true;
                }
            }

            // Called every frame, whether or not input arrived, so a slide started above begins
            // moving in this same frame. While a slide runs, selectedIndex still names the screen
            // being left, so the purchases below apply to that screen.
            MoveShoppingItemScreen();

            #region Refill health and replenish ammo
            // The B button is read only from the gamepad, and only index 2 has a B action. Indexes
            // 0, 1 and 3 fall through with no effect, and other indexes match no case at all.
            if (Engine.GamePadDevice.WasButtonPressed(Buttons.B) == true)
            {
                switch (selectedIndex)
                {
                    case 0:
                    case 1:
                        break;
                    case 2:
                        // Slab repair is offered only while SkyWalkHealth is at or below
                        // moveScale, which serves as the health ceiling here.
                        if (SceneEnv.SkyWalkHealth <= moveScale)
                        {
                            if (Player.MoneyLeft >= Player.lstWeapon[selectedIndex].AmmunoPrice)
                            {
                                // Scans from the last slab to the first and repairs only the first
                                // damaged one it finds. If no slab is below moveScale, nothing is
                                // charged and no beep plays.
                                for (int index = SceneEnv.lstslabs.Count - 1; index >= 0; index--)
                                {
                                    if (SceneEnv.lstslabs[index].SlabHealth < moveScale)
                                    {
                                        // Repair adds 10 and clamps to the ceiling. For example,
                                        // with moveScale 100 a slab at 95 goes to 105, then is
                                        // clamped to 100.
                                        SceneEnv.lstslabs[index].SlabHealth += 10f;
                                        if (SceneEnv.lstslabs[index].SlabHealth >= moveScale)
                                        {
                                            SceneEnv.lstslabs[index].SlabHealth = moveScale;
                                        }
                                        Player.MoneyLeft -= Player.lstWeapon[selectedIndex].AmmunoPrice;
                                        // Stops after one slab, so each press pays for a single
                                        // repair.
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                Engine.GameSound.SoundName = "beep_sound_1";
                                Engine.GameSound.PlaySound();
                            }
                        }
                        else
                        {
                            Engine.GameSound.SoundName = "beep_sound_1";
                            Engine.GameSound.PlaySound();
                        }
                        break;
                    case 3:
                        break;
                }
            }
            #endregion Refill health and replenish ammo

            #region BuyButton and FireButton
            // A buys or restocks the selected item. Both lstMachineItem and lstWeapon are indexed
            // by selectedIndex, so each must hold an entry at every index reached here.
            if ((Engine.GamePadDevice.WasButtonPressed(Buttons.A) == true) || (Engine.KeyBoardDevice.WasKeyPressed(Keys.A) == true))
            {
                switch (selectedIndex)
                {
                    case 0:
                        #region CarTruck1
                        // The first purchase unlocks the item at GunPrice and adds it to
                        // lstAvailableWeapons. IsBought then routes every later press to the
                        // ammunition branch below.
                        if (Player.lstMachineItem[selectedIndex].IsBought == false)
                        {
                            if (Player.MoneyLeft >= Player.lstMachineItem[selectedIndex].GunPrice)
                            {
                                Player.lstMachineItem[selectedIndex].IsBought = true;
                                Player.MoneyLeft -= Player.lstMachineItem[selectedIndex].GunPrice;

                                Player.lstAvailableWeapons.Add(Player.lstMachineItem[selectedIndex]);
                            }
                            else
                            {
                                Engine.GameSound.SoundName = "beep_sound_1";
                                Engine.GameSound.PlaySound();
                            }
                        }
                        else
                        {
                            // A restock buys one box at AmmunoPrice. It raises the box count and
                            // adds noOfRoundsPerBox rounds to totalbullets.
                            if (Player.MoneyLeft >= Player.lstWeapon[selectedIndex].AmmunoPrice)
                            {
                                Player.lstWeapon[selectedIndex].noOfAmmunoBox += 1;
                                Player.lstWeapon[selectedIndex].totalbullets += Player.lstWeapon[selectedIndex].noOfRoundsPerBox;

                                Player.MoneyLeft -= Player.lstWeapon[selectedIndex].AmmunoPrice;
                            }
                            else
                            {
                                Engine.GameSound.SoundName = "beep_sound_1";
                                Engine.GameSound.PlaySound();
                            }
                        }
                        #endregion CarTruck1
                        break;
                    case 1:
                        #region CarTruck2
                        // Same buy-then-restock flow as index 0, applied to the item at index 1.
                        if (Player.lstMachineItem[selectedIndex].IsBought == false)
                        {
                            if (Player.MoneyLeft >= Player.lstMachineItem[selectedIndex].GunPrice)
                            {
                                Player.lstMachineItem[selectedIndex].IsBought = true;
                                Player.MoneyLeft -= Player.lstMachineItem[selectedIndex].GunPrice;

                                Player.lstAvailableWeapons.Add(Player.lstMachineItem[selectedIndex]);
                            }
                            else
                            {
                                Engine.GameSound.SoundName = "beep_sound_1";
                                Engine.GameSound.PlaySound();
                            }
                        }
                        else
                        {
                            // Restock for index 1 uses that index's AmmunoPrice and
                            // noOfRoundsPerBox.
                            if (Player.MoneyLeft >= Player.lstWeapon[selectedIndex].AmmunoPrice)
                            {
                                Player.lstWeapon[selectedIndex].noOfAmmunoBox += 1;
                                Player.lstWeapon[selectedIndex].totalbullets += Player.lstWeapon[selectedIndex].noOfRoundsPerBox;

                                Player.MoneyLeft -= Player.lstWeapon[selectedIndex].AmmunoPrice;
                            }
                            else
                            {
                                Engine.GameSound.SoundName = "beep_sound_1";
                                Engine.GameSound.PlaySound();
                            }
                        }
                        #endregion CarTruck2
                        break;
                    case 2:
                        #region Slabs
                        // Slabs can be bought repeatedly at GunPrice. Unlike indexes 0 and 1,
                        // IsBought does not switch this branch to a restock path.
                        if (Player.MoneyLeft >= Player.lstMachineItem[selectedIndex].GunPrice)
                        {
                            // Refuses at 30 owned slabs, or when CanIBuySlab returns false. The
                            // money check above has already passed by this point.
                            if ((Player.lstWeapon[selectedIndex].noOfslabs < 30) && CanIBuySlab())
                            {
                                Player.lstWeapon[selectedIndex].noOfslabs++;
                                Player.lstWeapon[selectedIndex].totalslabs += 1;
                                
                                Player.MoneyLeft -= Player.lstMachineItem[selectedIndex].GunPrice;

                                Player.lstMachineItem[selectedIndex].IsBought = true;
                                // The cast through object compiles whatever the item's static type
                                // is. It succeeds at runtime only if the stored item really is a
                                // Slab; otherwise it throws InvalidCastException.
                                Player.lstAvailableSlabs.Add((Slab)(object)Player.lstMachineItem[selectedIndex]);
                            }
                            else
                            {
                                Engine.GameSound.SoundName = "beep_sound_1";
                                Engine.GameSound.PlaySound();
                            }
                        }
                        else
                        {
                            Engine.GameSound.SoundName = "beep_sound_1";
                            Engine.GameSound.PlaySound();
                        }
                        #endregion Slabs
                        break;
                    case 3:
                        #region Bridges
                        if (Player.MoneyLeft >= Player.lstMachineItem[selectedIndex].GunPrice)
                        {
                            // The counter is allowed through while it is at most 4, so five
                            // purchases are possible in all. The increment happens before
                            // indexing, so the counter equals the number of towers bought.
                            if (SceneEnv.NoOfBridgeTowersBought <= 4)
                            {
                                SceneEnv.NoOfBridgeTowersBought++;
                                // The new count minus one selects the tower just bought. For
                                // example, a count going from 0 to 1 reveals index 0, and 4 to 5
                                // reveals index 4, so lstBridgeTowers needs at least five entries.
                                SceneEnv.lstBridgeTowers[SceneEnv.NoOfBridgeTowersBought - 1].isBought = true;
                                // A bought tower becomes visible and casts shadows. UpdateWorld is
                                // then called on it after it is revealed.
                                SceneEnv.lstBridgeTowers[SceneEnv.NoOfBridgeTowersBought - 1].sceneObject.Visibility =
                                    ObjectVisibility.RenderedAndCastShadows;
                                SceneEnv.lstBridgeTowers[SceneEnv.NoOfBridgeTowersBought - 1].UpdateWorld();

                                Player.MoneyLeft -= Player.lstMachineItem[selectedIndex].GunPrice;
                            }
                            else
                            {
                                Engine.GameSound.SoundName = "beep_sound_1";
                                Engine.GameSound.PlaySound();
                            }
                        }
                        else
                        {
                            Engine.GameSound.SoundName = "beep_sound_1";
                            Engine.GameSound.PlaySound();
                        }
                        #endregion Bridges
                        break;
                    case 4:
                        #region Avatar 
                        // Healing is offered only while the combined avatar health is below
                        // moveScale. The price comes from lstWeapon at index 4.
                        if (SceneEnv.totalAvatarsHealth < moveScale)
                        {
                            if (Player.MoneyLeft >= Player.lstWeapon[selectedIndex].AmmunoPrice)
                            {
                                // ReturnMinHealthAvatarNumber's result of 1, 2 or 3 selects
                                // avatarHealth, avatarOneHealth or avatarTwoHealth in turn. Each
                                // gains 10 and is clamped to moveScale.
                                minHealthAvatarNumber = ReturnMinHealthAvatarNumber();
                                if (minHealthAvatarNumber == 1)
                                {
                                    SceneEnv.avatarHealth += 10f;
                                    if (SceneEnv.avatarHealth > moveScale)
                                    {
                                        SceneEnv.avatarHealth = moveScale;
                                    }
                                }
                                else if (minHealthAvatarNumber == 2)
                                {
                                    SceneEnv.avatarOneHealth += 10f;
                                    if (SceneEnv.avatarOneHealth > moveScale)
                                    {
                                        SceneEnv.avatarOneHealth = moveScale;
                                    }
                                }
                                else if (minHealthAvatarNumber == 3)
                                {
                                    SceneEnv.avatarTwoHealth += 10f;
                                    if (SceneEnv.avatarTwoHealth > moveScale)
                                    {
                                        SceneEnv.avatarTwoHealth = moveScale;
                                    }
                                }
                                // This charge sits after the if-chain, so it is taken whichever
                                // number was returned.
                                Player.MoneyLeft -= Player.lstWeapon[selectedIndex].AmmunoPrice;
                            }
                            else
                            {
                                Engine.GameSound.SoundName = "beep_sound_1";
                                Engine.GameSound.PlaySound();
                            }
                        }
                        else
                        {
                            Engine.GameSound.SoundName = "beep_sound_1";
                            Engine.GameSound.PlaySound();
                        }
                        #endregion Avatar 
                        break;
                    case 5:
                        #region Bridges
                        if (Player.MoneyLeft >= Player.lstMachineItem[selectedIndex].GunPrice)
                        {
                            // Small bridges pass while the counter is at most 7, so eight
                            // purchases are possible. This branch only counts them and charges; no
                            // scene object is changed here.
                            if (SceneEnv.NoOfSmallBridgesBought <= 7)
                            {
                                SceneEnv.NoOfSmallBridgesBought++;
                                Player.MoneyLeft -= Player.lstMachineItem[selectedIndex].GunPrice;
                            }
                            else
                            {
                                Engine.GameSound.SoundName = "beep_sound_1";
                                Engine.GameSound.PlaySound();
                            }
                        }
                        else
                        {
                            Engine.GameSound.SoundName = "beep_sound_1";
                            Engine.GameSound.PlaySound();
                        }
                        #endregion Bridges
                        break;
                    case 6:
                        #region Bridges
                        if (Player.MoneyLeft >= Player.lstMachineItem[selectedIndex].GunPrice)
                        {
                            // Long bridges pass while the counter is at most 5, so six purchases
                            // are possible. Like small bridges, this branch only counts and
                            // charges.
                            if (SceneEnv.NoOfLongBridgesBought <= 5)
                            {
                                SceneEnv.NoOfLongBridgesBought++;
                                Player.MoneyLeft -= Player.lstMachineItem[selectedIndex].GunPrice;
                            }
                            else
                            {
                                Engine.GameSound.SoundName = "beep_sound_1";
                                Engine.GameSound.PlaySound();
                            }
                        }
                        else
                        {
                            Engine.GameSound.SoundName = "beep_sound_1";
                            Engine.GameSound.PlaySound();
                        }
                        #endregion Bridges
                        break;
                }
            }
            #endregion Buy buttons and ammuno buttons


            #region Nextbutton
            // Leaving the shop uses IsKeyDown for C, so holding the key triggers it on every
            // frame. Gamepad X uses WasButtonPressed and fires once per press.
            if((Engine.GamePadDevice.WasButtonPressed(Buttons.X) == true) || (Engine.KeyBoardDevice.IsKeyDown(Keys.C) == true))
            {
                // Clears the engine's shopping flag and hands control to the next-level state.
                Engine.IsGameInShopping = false;
                gameState = GamePlayState.GotoNextLevel;
            }
            #endregion Nextbutton

            #endregion Shopping state
        }

        /// <summary>
        /// Steps an active slide by 20 pixels per frame over 1280 pixels. When the slide ends, it
        /// moves the selection one screen along.
        /// </summary>
        private void MoveShoppingItemScreen()
        {
            if (moveLeft)
            {
                // The offset is raised before it is compared, so offsets 20 through 1280 each move
                // every screen. That is 64 frames and 1280 pixels in total.
                offsetPosLeft += 20;
                if (offsetPosLeft <= 1280)
                {
                    for (int index = 0; index < lstShoppingScreens.Count; index++)
                    {
                        // Every screen in the list shifts, not only the visible one, so the
                        // relative spacing between screens is kept.
                        lstShoppingScreens[index].position.X -= 20;
                    }
                }
                else
                {
                    // On the 65th frame the offset reaches 1300 and the slide ends. The offset
                    // resets to 0 so the next slide starts fresh.
                    Player.lstMachineItem[selectedIndex].isSelected = false;
                    lstShoppingScreens[selectedIndex].isSelected = false;
                    moveLeft = false;
                    offsetPosLeft = 0;

                    // Clamps the index at the last screen, which Shopping already guards before it
                    // starts a slide.
                    if (selectedIndex < SceneEnv.NoShoppingScreensPresent - 1)
                    {
                        selectedIndex++;
                    }
                    else
                    {
                        selectedIndex = SceneEnv.NoShoppingScreensPresent - 1;
                    }
                    // The selection flags move to the new screen only now. Until this point the
                    // screen being left stayed flagged and was drawn throughout the slide.
                    Player.lstMachineItem[selectedIndex].isSelected = true;
                    lstShoppingScreens[selectedIndex].isSelected = true;
                }
            }

            // This is a separate if rather than an else, so both directions would step in the same
            // frame if both flags were set. Shopping's guard only ever starts one of them at a
            // time.
            if (moveRight)
            {
                offsetPosRight += 20;
                // Mirrors the leftward slide: 64 frames of +20 pixels, then completion on the
                // frame where the offset exceeds 1280.
                if (offsetPosRight <= 1280)
                {
                    for (int index = 0; index < lstShoppingScreens.Count; index++)
                    {
                        lstShoppingScreens[index].position.X += 20;
                    }
                }
                else
                {
                    Player.lstMachineItem[selectedIndex].isSelected = false;
                    lstShoppingScreens[selectedIndex].isSelected = false;
                    moveRight = false;
                    offsetPosRight = 0;

                    // Steps back one screen and clamps at index 0.
                    if (selectedIndex > 0)
                    {
                        selectedIndex--;
                    }
                    else
                    {
                        selectedIndex = 0;
                    }
                    Player.lstMachineItem[selectedIndex].isSelected = true;
                    lstShoppingScreens[selectedIndex].isSelected = true;
                }
            }
        }

        /// <summary>
        /// Draws only the screens flagged isSelected among the first NoShoppingScreensPresent
        /// entries. Each is drawn at its current, possibly sliding, position. As an XNA
        /// SpriteBatch.Draw call, it must run between SpriteBatch.Begin and End.
        /// </summary>
        private void DrawShoppingItemScreen()
        {
            for (int index = 0; index < SceneEnv.NoShoppingScreensPresent; index++)
            {
                if (lstShoppingScreens[index].isSelected == true)
                {
                    // Uses a white tint (so the texture is unchanged), no rotation, a zero origin,
                    // scale 1, no flipping and layer depth 1.
                    Engine.SpriteBatch.Draw(lstShoppingScreens[index].texture, lstShoppingScreens[index].position, null,
                        Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 1.0f);
                }
            }
        }
        #endregion Shopping
    }
}
