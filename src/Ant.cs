/*
 * Drives one ant sprite through a small state machine of idle, walking, waving and knocked-out
 * modes, advancing it once per call to update. SetAnimMode stores the mode and loads the matching
 * texture, frame range and origin from the Game1 instance. update then moves the ant 3 units per
 * call, either straight to a destination set by Set_Dest_X/Set_Dest_Y or point by point along
 * Game.PathX/PathY until it reaches the square given by SetTargetSquare. On arrival, or when the
 * wave finishes, the ant drops back to Idle by itself, and footstep and greeting sounds are
 * triggered from the current animation frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace BugRace
{
    public class Ant : AnimatedSprite
    {
        /// <summary>
        /// Current mode that update switches on; SetAnimMode is the usual way to change it, since
        /// it also swaps the texture and frame settings.
        /// </summary>
        private AntModeList AntMode;
        /// <summary>
        /// Destination for MovingToPoint, set through Set_Dest_X and Set_Dest_Y before entering
        /// that mode.
        /// </summary>
        private int Dest_X_Pos;
        private int Dest_Y_Pos;
        /// <summary>
        /// Index into Game.PathX/PathY at which a MovingToSquare walk stops.
        /// </summary>
        private int TargetSquare = 1;
        /// <summary>
        /// Index of the path point the ant is heading for; it only ever increases and is not reset
        /// on arrival, so the next walk continues from here.
        /// </summary>
        private int BoardSquare = 1;

        // Construct a new ant object
        public Ant(Texture2D inSpriteTexture, float inX, float inY, int inSpriteSize, int inStartFrame, int inNumberOfFrames, int inFramePause, int inHotSpotX, int inHotSpotY, int inRotation, int inScale, bool inWorldCoords)
            : base(inSpriteTexture, inX, inY, inSpriteSize, inStartFrame, inNumberOfFrames, inFramePause, inHotSpotX, inHotSpotY, inRotation, inScale, inWorldCoords)
        {
            // Only the mode is set; texture and frame settings stay as passed to the base
            // constructor until SetAnimMode runs.
            AntMode = AntModeList.Idle;
        }

        public void update(Game1 Game)
        {
            // Step length per call and also the arrival tolerance: any remaining distance at or
            // below it counts as arrived.
            float speed = 3.0f;

            switch (AntMode)
            {
                // Move the ants towards a point that is [Dest_X,Dest_Y]
                case AntModeList.MovingToPoint:
                    float distanceToPoint = Vector2.Distance(new Vector2(Dest_X_Pos, Dest_Y_Pos), new Vector2(x, y));
                    // Snapping avoids overshooting; from (100,100) to (100,104) the first call
                    // steps to (100,103), the next finds distance 1 ≤ 3, snaps to (100,104) and
                    // goes Idle at frame 0.
                    if (distanceToPoint <= speed)
                    {
                        // Close enough, so set ant back to sitting still
                        x = Dest_X_Pos; y = Dest_Y_Pos;
                        SetAnimMode(AntModeList.Idle, 0, Game);
                    }
                    else
                    {
                        Vector2 targetDirection = new Vector2(Dest_X_Pos - x, Dest_Y_Pos - y);
                        // Distance is above speed on this branch, so the vector is never zero when
                        // normalized.
                        targetDirection.Normalize();
                        x += targetDirection.X * speed; y += targetDirection.Y * speed;

                        // Arguments are (X, Y), so 0° points along +Y and 90° along +X; with Y
                        // growing down the screen that gives S at 0°, E at 90° and N at ±180°. A
                        // move by (+10,+10) gives 45°, selecting SE. On a shared boundary such as
                        // -67.5° the later line overwrites the earlier one, so SW wins.
                        float angle = (float)Math.Atan2(targetDirection.X, targetDirection.Y);
                        float degrees = MathHelper.ToDegrees(angle);
                        if (degrees >= -112.5 && degrees <= -67.5) spriteTexture = Game.Texture_Ant_Walk_W;
                        if (degrees >= -67.5 && degrees <= -22.5) spriteTexture = Game.Texture_Ant_Walk_SW;
                        if (degrees >= -22.5 && degrees <= 22.5) spriteTexture = Game.Texture_Ant_Walk_S;
                        if (degrees >= 22.5 && degrees <= 67.5) spriteTexture = Game.Texture_Ant_Walk_SE;
                        if (degrees >= 67.5 && degrees <= 112.5) spriteTexture = Game.Texture_Ant_Walk_E;
                        if (degrees >= 112.5 && degrees <= 157.5) spriteTexture = Game.Texture_Ant_Walk_NE;
                        if (degrees >= 157.5 || degrees <= -157.5) spriteTexture = Game.Texture_Ant_Walk_N;
                        if (degrees >= -157.5 && degrees <= -112.5) spriteTexture = Game.Texture_Ant_Walk_NW;
                        // The texture is swapped directly, keeping the 12-frame walk count and
                        // origin set by SetAnimMode.
                        UpdateAnimation();
                    }
                    break;

                // Move ants to the target square - along the path in the array
                case AntModeList.MovingToSquare:
                    int TargetPointX, TargetPointY;
                    TargetPointX = Game.PathX[BoardSquare];
                    TargetPointY = Game.PathY[BoardSquare];
                    float distance = Vector2.Distance(new Vector2(TargetPointX, TargetPointY), new Vector2(x, y));
                    // At an intermediate point the ant is not snapped; BoardSquare advances and,
                    // in the same call, the ant steps toward the next point from where it stands.
                    if (distance <= speed)
                    {
                        if (BoardSquare == TargetSquare)
                        {
                            x = TargetPointX; y = TargetPointY;
                            SetAnimMode(AntModeList.Idle, 0, Game);
                            break;
                        }
                        else
                        {
                            // Close enough, but not there yet...
                            BoardSquare++;

                            TargetPointX = Game.PathX[BoardSquare];
                            TargetPointY = Game.PathY[BoardSquare];
                        }

                    }
                    {
                        // Latest target point
                        Vector2 targetDirection = new Vector2(TargetPointX - x, TargetPointY - y);
                        // Reached both while travelling and right after BoardSquare advanced, so
                        // the ant does not pause at intermediate squares.
                        targetDirection.Normalize();
                        x += targetDirection.X * speed; y += targetDirection.Y * speed;

                        float angle = (float)Math.Atan2(targetDirection.X, targetDirection.Y);
                        float degrees = MathHelper.ToDegrees(angle);
                        if (degrees >= -112.5 && degrees <= -67.5) spriteTexture = Game.Texture_Ant_Walk_W;
                        if (degrees >= -67.5 && degrees <= -22.5) spriteTexture = Game.Texture_Ant_Walk_SW;
                        if (degrees >= -22.5 && degrees <= 22.5) spriteTexture = Game.Texture_Ant_Walk_S;
                        if (degrees >= 22.5 && degrees <= 67.5) spriteTexture = Game.Texture_Ant_Walk_SE;
                        if (degrees >= 67.5 && degrees <= 112.5) spriteTexture = Game.Texture_Ant_Walk_E;
                        if (degrees >= 112.5 && degrees <= 157.5) spriteTexture = Game.Texture_Ant_Walk_NE;
                        if (degrees >= 157.5 || degrees <= -157.5) spriteTexture = Game.Texture_Ant_Walk_N;
                        if (degrees >= -157.5 && degrees <= -112.5) spriteTexture = Game.Texture_Ant_Walk_NW;
                        UpdateAnimation();
                    }
                    break;

                // Sitting still
                case AntModeList.Idle:
                    // Idle only keeps cycling the idle frames; the ant stays put.
                    UpdateAnimation();
                    break;


                // This is the intro wave - make the ants wave - loop back to start pos' -
                // then set the ants to their default idle pose
                case AntModeList.Wave_Start:
                // The greeting sound fires when the wave animation shows frame 6.
                if (Frame == 6) Game.SE_Instance_AntHello.Play();

                    // Once UpdateAnimation returns 1, control passes to Wave_End, keeping the wave
                    // texture but restarting at frame 4 with 7 frames; UpdateAnimationGFX shows
                    // the new frame at once. The mode is set directly because SetAnimMode has no
                    // Wave_End case.
                    if (UpdateAnimation() == 1)
                    {
                        AntMode = AntModeList.Wave_End;
                        NumberOfFrames = 7;
                        StartFrame = 4;
                        Frame = 4;
                        UpdateAnimationGFX();
                    }
                    break;

                case AntModeList.Wave_End:
                    if (UpdateAnimation() == 1)
                    {
                        // After the second wave segment the ant returns to the idle loop at frame
                        // 0.
                        SetAnimMode(AntModeList.Idle, 0, Game);
                    }
                    break;

                case AntModeList.KnockedOut:
                    // Nothing in update leaves this mode, so a caller has to change it.
                    UpdateAnimation();
                    break;

                default:
                    break;

            }


            // Be cool - add the footsteps - play when footstep frame comes around-
            // and only play when ants are actually moving
            if (AntMode == AntModeList.MovingToPoint || AntMode == AntModeList.MovingToSquare)
            {
                // Checked after the switch, so a call that ended in arrival (now Idle) plays no
                // step; frames 1 and 7 of the walk cycle give a left and a right footstep.
                if (Frame == 1) Game.SEInstance_FootStepLeft.Play();
                if (Frame == 7) Game.SEInstance_FootStepRight.Play();
            }

        }

        // Accessors
        public float GetX() { return x; }
        public float GetY() { return y; }
        public AntModeList GetMode() { return AntMode; }
        /// <summary>
        /// Returns the stop square, not the point the ant is currently heading for.
        /// </summary>
        public int GetTargetSquare() { return TargetSquare; }

        // Mutators'
        public void SetX(int inX) { x = inX; }
        public void SetY(int inY) { y = inY; }
        public void Set_Dest_X(int inX) { Dest_X_Pos = inX; }
        public void Set_Dest_Y(int inY) { Dest_Y_Pos = inY; }
        /// <summary>
        /// Takes effect on the next MovingToSquare walk, which stops only when BoardSquare equals
        /// this value.
        /// </summary>
        public void SetTargetSquare(int inTarget) { TargetSquare = inTarget; }

        // Setup sprite so that sprite means the anim mode.
        // inStartOffset is starting animation frame
        public void SetAnimMode(AntModeList inAntMode, int inStartOffset, Game1 Game)
        {
            // The mode is stored even when no case below matches, as with Wave_End, leaving
            // texture and frames unchanged.
            AntMode = inAntMode;

            switch (inAntMode)
            {
                // Idling
                case AntModeList.Idle:
                    // inStartOffset is used only here; every other mode starts at frame 0.
                    LoadTexture(Game.Texture_Ant_Idle);
                    NumberOfFrames = 16;
                    StartFrame = 0;
                    Frame = inStartOffset;
                    // Idle, walking and waving all share the origin (64,110), keeping the same
                    // anchor across these textures; KnockedOut uses a lower Y of 74.
                    Origin.X = 64;
                    Origin.Y = 110;
                    break;

                // Moving towards target square
                case AntModeList.MovingToSquare:
                    // Walks start on the east-facing texture; update replaces it with the
                    // direction-matched one on the first step.
                    LoadTexture(Game.Texture_Ant_Walk_E);
                    NumberOfFrames = 12;
                    StartFrame = 0;
                    Frame = 0;
                    Origin.X = 64;
                    Origin.Y = 110;
                    break;

                // Moving towards a point
                case AntModeList.MovingToPoint:
                    LoadTexture(Game.Texture_Ant_Walk_E);
                    NumberOfFrames = 12;
                    StartFrame = 0;
                    Frame = 0;
                    Origin.X = 64;
                    Origin.Y = 110;
                    break;

                // Start and End - wave at the camera for intro
                case AntModeList.Wave_Start:
                    // Eleven frames; Wave_End later reuses this texture from frame 4.
                    LoadTexture(Game.Texture_Ant_Wave);
                    NumberOfFrames = 11;
                    StartFrame = 0;
                    Frame = 0;
                    Origin.X = 64;
                    Origin.Y = 110;
                    break;

                case AntModeList.KnockedOut:
                    LoadTexture(Game.Texture_Ant_KnockedOut);
                    NumberOfFrames = 16;
                    StartFrame = 0;
                    Frame = 0;
                    Origin.X = 64;
                    Origin.Y = 74;
                    break;

                default:
                    break;
            }
        }


    }


}
