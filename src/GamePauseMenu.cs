/*
 * Runs a modal "Quit Game?" yes/no dialog for one player's controller. StartMenu opens it and
 * records which player slot opened it. Each Update then reads that slot's pad through
 * Game.PlayerGamePads and compares it with Game.GamePads_Last, so only fresh presses or stick
 * pushes count. Back, B or A on No close it. Update returns 1 while open, 0 when closed or not
 * shown, and 255 when Yes is confirmed. Draw renders the panel and options only while visible.
 * Update must run each frame after the pad states are refreshed.
 */
#region Usings
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace BugRace
{
    #region GamePauseMenu


    public class GamePauseMenu
    {
        /// <summary>
        /// 0 means Yes (quit) and 1 means No; StartMenu resets it to 1, so No is preselected.
        /// </summary>
        protected int Selected = 1;
        protected Texture2D Texture_MenuBG;
        protected bool Visible;
        /// <summary>
        /// When set, Back is ignored for the first Update after StartMenu, so a Back press that is
        /// new in the frame the menu opened doesn't close it at once.
        /// </summary>
        protected bool Debounce;
        protected bool StickDebounce;
        /// <summary>
        /// Player slot index, turned into a GamePads index through Game.PlayerGamePads.
        /// </summary>
        protected int StartedController;

        public void StartMenu(int inStartedController)
        {
            Visible = true;
            Debounce = true;
            this.Selected = 1;
            this.StickDebounce = false;
            this.StartedController = inStartedController;
        }

        public void CloseMenu()
        {
            this.Visible = false;
        }


        public int Update(Game1 Game)
        {
            if (this.Visible)
            {

                if (!Debounce)
                {
                    if (Game.GamePads[Game.PlayerGamePads[StartedController]].Buttons.Back == ButtonState.Pressed)
                        if (Game.GamePads_Last[Game.PlayerGamePads[StartedController]].Buttons.Back == ButtonState.Released)
                        {
                            CloseMenu();
                            // Copying the current state into GamePads_Last makes any later edge
                            // check in this frame see Back as already held, not as a new press.
                            Game.GamePads_Last[Game.PlayerGamePads[StartedController]] = Game.GamePads[Game.PlayerGamePads[StartedController]];
                            return 0;
                        }
                }
                else
                {
                    Debounce = false;
                }


                // B cancels like Back but is not affected by Debounce.
                if (Game.GamePads[Game.PlayerGamePads[StartedController]].Buttons.B == ButtonState.Pressed)
                    if (Game.GamePads_Last[Game.PlayerGamePads[StartedController]].Buttons.B == ButtonState.Released)
                    {
                        CloseMenu();
                        Game.GamePads_Last[Game.PlayerGamePads[StartedController]] = Game.GamePads[Game.PlayerGamePads[StartedController]];
                        return 0;
                    }


                // Only counts a push as the stick crosses 0.5, so holding it steps once. With two
                // options, stepping and wrapping just toggles between 0 and 1.
                if (Game.GamePads[Game.PlayerGamePads[StartedController]].ThumbSticks.Left.X >= 0.5)
                    if (Game.GamePads_Last[Game.PlayerGamePads[StartedController]].ThumbSticks.Left.X < 0.5)
                    {
                        Selected++;
                        if (Selected > 1)
                            Selected = 0;
                    }

                if (Game.GamePads[Game.PlayerGamePads[StartedController]].ThumbSticks.Left.X <= -0.5)
                    if (Game.GamePads_Last[Game.PlayerGamePads[StartedController]].ThumbSticks.Left.X > -0.5)
                    {
                        Selected--;
                        if (Selected < 0)
                            Selected = 1;
                    }


                if (Game.GamePads[Game.PlayerGamePads[StartedController]].DPad.Right == ButtonState.Pressed)
                    if (Game.GamePads_Last[Game.PlayerGamePads[StartedController]].DPad.Right == ButtonState.Released)
                    {
                        Selected++;
                        if (Selected > 1)
                            Selected = 0;
                    }

                if (Game.GamePads[Game.PlayerGamePads[StartedController]].DPad.Left == ButtonState.Pressed)
                    if (Game.GamePads_Last[Game.PlayerGamePads[StartedController]].DPad.Left == ButtonState.Released)
                    {
                        Selected--;
                        if (Selected < 0)
                            Selected = 1;
                    }

                if (Game.GamePads[Game.PlayerGamePads[StartedController]].Buttons.A == ButtonState.Pressed)
                    if (Game.GamePads_Last[Game.PlayerGamePads[StartedController]].Buttons.A == ButtonState.Released)
                    {
                        if (Selected == 0)      // Quit!
                        {
                            // The menu stays visible and GamePads_Last is left unchanged; acting
                            // on 255 is up to the caller.
                            return 255;
                        }

                        CloseMenu();
                        Game.GamePads_Last[Game.PlayerGamePads[StartedController]] = Game.GamePads[Game.PlayerGamePads[StartedController]];
                        return 0;
                    }

                // Visible is still true at this point, so an open menu returns 1.
                if (Visible)
                    return 1;
            }

            return 0;
        }


        /// <summary>
        /// A 600×300 black panel offset 10 pixels left and down sits behind a white one as a drop
        /// shadow. On a 1280×720 screen the white panel spans (340, 160) to (940, 460). The title
        /// is centred horizontally using half its measured width; Yes sits 150 pixels left of
        /// centre and No 150 right.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, Game1 Game)
        {
            if (Visible)
            {
                // The chosen word is drawn white and the other black, on the menu background
                // panel, so the choice shows by contrast.
                Color YesNoColor;
                Color YesNoColor2;

                if (Selected == 0)
                {
                    YesNoColor = Color.White;
                    YesNoColor2 = Color.Black;
                }
                else
                {
                    YesNoColor = Color.Black;
                    YesNoColor2 = Color.White;
                }

                // Draw black backgrop
                spriteBatch.Draw(this.Texture_MenuBG, new Rectangle(Game.Screen_Width / 2 - 300 - 10, Game.Screen_Height / 2 - 200 + 10, 600, 300), Color.Black);
                // Draw white backgrop
                spriteBatch.Draw(this.Texture_MenuBG, new Rectangle(Game.Screen_Width / 2 - 300, Game.Screen_Height / 2 - 200, 600, 300), Color.White);
                Vector2 TextPos = Game.Font.MeasureString("Quit Game?");
                TextPos /= 2;
                spriteBatch.DrawString(Game.Font, "Quit Game?", new Vector2(Game.Screen_Width / 2 - TextPos.X, Game.Screen_Height / 2 - 200), Color.Wheat);
                // Draw Yes & No
                TextPos = Game.Font.MeasureString("Yes");
                TextPos /= 2;
                spriteBatch.DrawString(Game.Font, "Yes", new Vector2(Game.Screen_Width / 2 - TextPos.X - 150, Game.Screen_Height / 2 - 60), YesNoColor);
                TextPos = Game.Font.MeasureString("No");
                TextPos /= 2;
                spriteBatch.DrawString(Game.Font, "No", new Vector2(Game.Screen_Width / 2 - TextPos.X + 150, Game.Screen_Height / 2 - 60), YesNoColor2);
            }
        }

        /// <summary>
        /// The menu starts hidden until StartMenu is called.
        /// </summary>
        public GamePauseMenu(Texture2D inText)
        {
            this.Texture_MenuBG = inText;
            this.Visible = false;
            this.Debounce = false;
        }
    }
    #endregion
}
