/*
 * Scrolls the large board texture as a camera. It keeps a camera centre (x, y) in board pixels,
 * clamps it so the screen never shows past the board edges, and turns it into the board
 * rectangle's screen offset, which Draw uses and which world-coordinate sprites read through
 * GetX/GetY. Update moves the camera according to the mode: GamePad follows the right stick,
 * FollowAnt copies one ant's position, Moveing walks toward a destination and then switches itself
 * to Stopped, and Stopped holds still. SetBoardMode picks the mode and its target.
 */
#region Usings
using System;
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
    #region GameBoard
    public class GameBoard
    {

        #region Members

        protected Texture2D BoardTexture;
        protected Rectangle BoardRectangle;
        protected float x;
        protected float y;
        /// <summary>
        /// Camera position from the previous Update; Moveing compares it to detect a walk that
        /// clamping has stalled. The -500 start makes the first comparison differ.
        /// </summary>
        protected float old_x;
        protected float old_y;

        protected float Dest_X;
        protected float Dest_Y;

        /// <summary>
        /// Half the screen size; the camera centre is kept between these and the board size minus
        /// these.
        /// </summary>
        protected int ScreenWidthMid;
        protected int ScreenHeightMid;

        /// <summary>
        /// Index into Game.Ants used by FollowAnt; it must be a valid index while that mode is
        /// active.
        /// </summary>
        protected int Ant_Target;

        private BoardStates BoardMode;

        #endregion

        #region Setters & Getters

        /// <summary>
        /// Returns the screen offset of the board's top-left corner, not the camera centre.
        /// </summary>
        public float GetX()
        {
            return (BoardRectangle.X);
        }

        public float GetY()
        {
            return (BoardRectangle.Y);
        }

        public void LoadTexture(Texture2D inSpriteTexture)
        {
            this.BoardTexture = inSpriteTexture;
        }

        public void SetRectangle(Rectangle inSpriteRectangle)
        {
            this.BoardRectangle = inSpriteRectangle;
        }

        #endregion

        #region Draw
        public virtual void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(this.BoardTexture, BoardRectangle, Color.White);
        }
        #endregion

        #region Board Mode Setters/Getters

        public BoardStates GetBoardMode()
        {
            return (this.BoardMode);
        }

        /// <summary>
        /// inDest_X is kept both as the racer index for FollowAnt and as the target X for
        /// Moveing. The target is clamped like the camera so a walk can end.
        /// </summary>
        public void SetBoardMode(BoardStates inBoardMode, int inDest_X, int inDest_Y)
        {
            this.BoardMode = inBoardMode;
            this.Ant_Target = inDest_X;

            this.Dest_X = inDest_X;
            this.Dest_Y = inDest_Y;

            // sort screen to board edges & min
            if (Dest_X < ScreenWidthMid) Dest_X = ScreenWidthMid;
            if (Dest_Y < ScreenHeightMid) Dest_Y = ScreenHeightMid;
            // With ScreenWidthMid 640 and a board 2048 wide, Dest_X 100 becomes 640 and 2000
            // becomes 1408.
            if (Dest_X > (BoardRectangle.Width - ScreenWidthMid)) Dest_X = BoardRectangle.Width - ScreenWidthMid;
            if (Dest_Y > (BoardRectangle.Height - ScreenHeightMid)) Dest_Y = BoardRectangle.Height - ScreenHeightMid;
        }

        #endregion

        public void Update(Game1 Game)
        {
            // Update Old Vars
            old_x = x;
            old_y = y;

            float Distance = 8;

            if (BoardMode == BoardStates.GamePad)
            {
                // Stick axes run from -1 to 1, so this moves at most 4 pixels per update. Y is
                // subtracted because pushing the stick up is positive while screen Y grows
                // downward.
                x += 4 * Game.GamePads[0].ThumbSticks.Right.X;
                y -= 4 * Game.GamePads[0].ThumbSticks.Right.Y;

                if (x < ScreenWidthMid) x = ScreenWidthMid;
                if (y < ScreenHeightMid) y = ScreenHeightMid;
                if (x > (BoardRectangle.Width - ScreenWidthMid)) x = BoardRectangle.Width - ScreenWidthMid;
                if (y > (BoardRectangle.Height - ScreenHeightMid)) y = BoardRectangle.Height - ScreenHeightMid;
            }

            if (BoardMode == BoardStates.FollowAnt)
            {
                // Copies the ant's position straight to the camera; the final clamp below stops
                // the view from leaving the board near edges.
                x = Game.Ants[Ant_Target].GetX();
                y = Game.Ants[Ant_Target].GetY();
            }



            if (BoardMode == BoardStates.Moveing)
            {
                float Dist = Vector2.Distance(new Vector2(Dest_X, Dest_Y), new Vector2(x, y));
                // Snapping when within one 8-pixel step ends the walk exactly on the target
                // instead of overshooting back and forth.
                if (Dist <= Distance)
                {
                    x = Dest_X;
                    y = Dest_Y;
                    BoardMode = BoardStates.Stopped;
                }
                else
                {
                    Vector2 Direction = new Vector2((Dest_X - x), (Dest_Y - y));
                    // Dist is over 8 here, so the vector is never zero and normalising is well
                    // defined.
                    Direction.Normalize();
                    x += Direction.X * Distance;
                    y += Direction.Y * Distance;

                    if (x < ScreenWidthMid) x = ScreenWidthMid;
                    if (y < ScreenHeightMid) y = ScreenHeightMid;
                    if (x > (BoardRectangle.Width - ScreenWidthMid)) x = BoardRectangle.Width - ScreenWidthMid;
                    if (y > (BoardRectangle.Height - ScreenHeightMid)) y = BoardRectangle.Height - ScreenHeightMid;

                    // If clamping left the camera where it was last update, the target can't be
                    // reached, so the walk stops rather than running forever.
                    if ((old_x == x) && (old_y == y)) BoardMode = BoardStates.Stopped;
                }
            }

            // Applied in every mode, including FollowAnt and Stopped, so every mode ends inside
            // the board.
            if (x < ScreenWidthMid) x = ScreenWidthMid;
            if (y < ScreenHeightMid) y = ScreenHeightMid;
            if (x > (BoardRectangle.Width - ScreenWidthMid)) x = BoardRectangle.Width - ScreenWidthMid;
            if (y > (BoardRectangle.Height - ScreenHeightMid)) y = BoardRectangle.Height - ScreenHeightMid;





            // Puts camera point x at the screen centre, rounded to the nearest pixel. With
            // ScreenWidthMid 640 and x 1024, BoardRectangle.X becomes -384.
            BoardRectangle.X = ScreenWidthMid - (int)(x + 0.5);
            BoardRectangle.Y = ScreenHeightMid - (int)(y + 0.5);

        }

        public GameBoard(Texture2D inSpriteTexture, Rectangle inRectangle, int inScreenWidthMid, int inScreenHeightMid)
        {
            this.LoadTexture(inSpriteTexture);
            this.SetRectangle(inRectangle);
            // Start the camera at board point (1024, 768), and put the destination there as well.
            this.x = 1024;
            this.y = 768;
            this.old_x = -500;
            this.old_y = -500;
            this.Dest_X = 1024;
            this.Dest_Y = 768;

            this.BoardMode = BoardStates.Stopped;

            this.ScreenHeightMid = inScreenHeightMid;
            this.ScreenWidthMid = inScreenWidthMid;
        }

    }

    #endregion
}
