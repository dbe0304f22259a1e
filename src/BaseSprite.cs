/*
 * Draws one image, or one cell of a sprite sheet, with SpriteBatch at a position, rotation, origin
 * and scale. The position is either a screen position or, when WorldCoords is set, a position on
 * the game board that is shifted by the board's current screen offset so the sprite scrolls with
 * it. AnimatedSprite adds a frame counter driven by a tick delay. Each UpdateAnimation call
 * advances that counter and moves the source rectangle to the matching square tile of a grid
 * sheet, so it must be called once per update for the animation to play.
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
    #region BaseSprite
    public class BaseSprite
    {
        #region Members
        protected Texture2D spriteTexture;

        //original texture rectangle of the sprite
        protected Rectangle spriteSourceRectangle;

        protected float x;
        protected float y;

        protected float Rotation;

        protected float Scale;

        protected Vector2 Origin;

        /// <summary>
        /// When true, the first Draw overload adds the board rectangle's top-left
        /// (Game.Game_Board.GetX/GetY) to x and y; when false, x and y are screen pixels.
        /// </summary>
        protected bool WorldCoords;                 // Follows world?
        #endregion

        #region Setters & Getters
        public void LoadTexture(Texture2D inSpriteTexture)
        {
            this.spriteTexture = inSpriteTexture;
        }

        public void SetScale(float inScale)
        {
            Scale = inScale;
        }

        public float GetScale()
        {
            return (this.Scale);
        }

        public void SetX(float inX)
        {
            this.x = inX;
        }

        public void SetY(float inY)
        {
            this.y = inY;
        }

        public void SetRotation(float inRotation)
        {
            this.Rotation = inRotation;
        }

        public void SetOrigin(Vector2 inOrigin)
        {
            this.Origin = inOrigin;
        }

        public void SetSourceRectangle(Rectangle inSpriteRectangle)
        {
            this.spriteSourceRectangle = inSpriteRectangle;
        }
        #endregion

        #region Drawing
        /// <summary>
        /// World example: sprite x 1200 with board X -500 draws at screen x 700. Both paths
        /// truncate to whole pixels; the starting (1,1) is always overwritten.
        /// </summary>
        public virtual void Draw(SpriteBatch spriteBatch, Game1 Game)
        {
            Vector2 CurrentPos = new Vector2(1, 1);
            if (WorldCoords)
            {
                int BX = (int)Game.Game_Board.GetX();
                int BY = (int)Game.Game_Board.GetY();
                CurrentPos.X = (int)(x + BX);
                CurrentPos.Y = (int)(y + BY);
            }
            else
            {
                CurrentPos.X = (int)x;
                CurrentPos.Y = (int)y;
            }

            spriteBatch.Draw(this.spriteTexture,
                        CurrentPos,
                        this.spriteSourceRectangle,
                        Color.White, this.Rotation, this.Origin, Scale, SpriteEffects.None, 0f);
        }

        /// <summary>
        /// Ignores the stored x, y and WorldCoords, and the Game argument, drawing at the given
        /// screen pixel with a tint instead of White.
        /// </summary>
        public virtual void Draw(SpriteBatch spriteBatch, Game1 Game, int inX, int inY, Color inColor)
        {
            spriteBatch.Draw(this.spriteTexture,
                        new Vector2(inX, inY),
                        this.spriteSourceRectangle,
                        inColor, this.Rotation, this.Origin, Scale, SpriteEffects.None, 0f);
        }
        #endregion

        /// <summary>
        /// The integer rotation is stored as a float; scale defaults to 1 and world coordinates
        /// default to off.
        /// </summary>
        public BaseSprite(Texture2D inSpriteTexture, Rectangle inSourceRectangle, float inX, float inY, int inOriginX, int inOriginY, int inRotation, float inScale = 1f, bool inWorldCoords = false)
        {
            this.LoadTexture(inSpriteTexture);
            this.SetSourceRectangle(inSourceRectangle);
            this.x = inX;
            this.y = inY;
            this.Origin.X = inOriginX;
            this.Origin.Y = inOriginY;
            this.WorldCoords = inWorldCoords;
            this.Scale = inScale;
            this.Rotation = inRotation;
        }
    }
    #endregion

    #region AnimatedSprite


    public class AnimatedSprite : BaseSprite
    {

        protected int SpriteSize;           // Size of a tile / sprite area in pixels
        protected int Frame;
        protected int NumberOfFrames;
        protected int StartFrame;
        protected int TilesWide;

        protected int FrameTimer;           // Pauses between frames
        protected int FramePause;


        /// <summary>
        /// Returns 1 only on the call that wraps the frame back to StartFrame, otherwise 0. A frame
        /// step happens when FrameTimer passes FramePause, so every FramePause + 1 calls; with
        /// FramePause 3 the fourth call advances. The source rectangle is refreshed on every call,
        /// even when no step happened.
        /// </summary>
        public int UpdateAnimation()        // 0 if animation still running, 1 if finished
        {
            FrameTimer++;
            int Animated = 0;

            if (FrameTimer > FramePause)
            {
                FrameTimer = 0;
                Frame++;
                if (Frame >= (NumberOfFrames + StartFrame))
                {
                    Frame = StartFrame;
                    Animated = 1;
                }
            }

            this.UpdateAnimationGFX();

            return (Animated);
        }

        /// <summary>
        /// Maps the frame index to a row and column of a sheet laid out left to right, top to
        /// bottom. With TilesWide 4, SpriteSize 32 and Frame 6: row 1, column 2, giving source (64,
        /// 32). Width and height stay at SpriteSize from the constructor.
        /// </summary>
        public void UpdateAnimationGFX()
        {
            int Temp = Frame / TilesWide;
            int TempX = Frame - (TilesWide * Temp);
            TempX = TempX * SpriteSize;
            Temp = Temp * SpriteSize;

            this.spriteSourceRectangle.X = TempX;
            this.spriteSourceRectangle.Y = Temp;
        }


        public AnimatedSprite(Texture2D inSpriteTexture, float inX, float inY, int inSpriteSize, int inStartFrame, int inNumberOfFrames, int inFramePause, int inOriginX, int inOriginY, int inRotation, float inScale, bool inWorldCoords)
            : base(inSpriteTexture, new Rectangle(0, 0, inSpriteSize, inSpriteSize), inX, inY, inOriginX, inOriginY, inRotation, inScale, inWorldCoords)
        {
            this.SpriteSize = inSpriteSize;
            // The source rectangle starts at tile (0,0), not at StartFrame's tile, until
            // UpdateAnimation first runs.
            this.Frame = inStartFrame;
            this.StartFrame = inStartFrame;
            this.NumberOfFrames = inNumberOfFrames;
            // Integer division: a 256-pixel-wide sheet of 32-pixel tiles gives 8 columns. The
            // texture must be at least inSpriteSize wide, or this is 0 and UpdateAnimationGFX
            // divides by zero.
            this.TilesWide = inSpriteTexture.Width / inSpriteSize;
            this.FrameTimer = 0;
            this.FramePause = inFramePause;
        }

    }
    #endregion

}
