/*
 * Runs the number spinner that picks a move from 1 to 6: a board with six numbers and an arrow
 * that spins, slows down and stops on one of them. StartSpinner shows it, and update, called once
 * per frame, moves it through the Started, Rolling and FlyingNumber modes and back to Hidden. Draw
 * paints whatever the current mode needs. A human spins with the active player's A button, while a
 * computer player spins after a short delay. Callers can poll GetMode to see when the spinner
 * returns to Hidden and then read GetFinalNumber.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BugRace {
    public class Spinner {
        protected BaseSprite Background;
        protected BaseSprite Arrow;
        /// <summary>
        /// Drawn under the arrow with the same rotation, offset 4 pixels left and 4 down.
        /// </summary>
        protected BaseSprite ArrowShadow;

        /// <summary>
        /// The number sprites sit clockwise from the top in 60° steps: 1 at the top, 2 upper right,
        /// 3 lower right, 4 at the bottom, 5 lower left, 6 upper left.
        /// </summary>
        protected BaseSprite Number1;
        protected BaseSprite Number2;
        protected BaseSprite Number3;
        protected BaseSprite Number4;
        protected BaseSprite Number5;
        protected BaseSprite Number6;

        protected bool Visible;

        /// <summary>
        /// Total arrow angle in radians. It only grows and is not reset between spins, so each spin
        /// starts from the angle where the last one stopped.
        /// </summary>
        protected double Arrow_Rotation;
        protected double Spinner_SpinSpeed;
        /// <summary>
        /// Per-frame multiplier on the spin speed: 1 keeps the speed, and smaller values slow the
        /// arrow.
        /// </summary>
        protected double Spinner_Friction;
        /// <summary>
        /// Frames of spinning left while Rolling, and frames of the number effect left while in
        /// FlyingNumber.
        /// </summary>
        protected int SpinnerCounter;

        protected SpinnerModes SpinnerMode;

        protected bool CompPlayer;
        protected int CompPlayerCounter;

        private int FinalNumber;

        /// <summary>
        /// Index that cycles from 0 to 7 through the game's click sound instances.
        /// </summary>
        protected int ClickSoundInstanceCount;

        /// <summary>
        /// Radians per frame at the start of a roll. 0.25 radians is about 14.3°, so at this speed
        /// the arrow passes at most one 60° click point per frame.
        /// </summary>
        protected double SpinnerStartSpeed = 0.25;

        /// <summary>
        /// Per-frame growth factor for the chosen number in FlyingNumber; it is set to 1.14 when
        /// the arrow stops.
        /// </summary>
        protected float NumScale = 1f;

        /// <summary>
        /// Next angle, in degrees, at which a click plays: 30, 90, 150 and so on, which are the
        /// boundaries between the six sectors. Like Arrow_Rotation, it carries over between spins.
        /// </summary>
        protected int ClickSoundTimer = 30;

        public void Draw( SpriteBatch SpriBatch, Game1 Game ) {
            // Nothing is drawn in Hidden. In the other modes the board, numbers, shadow and arrow
            // are painted in that order, so the arrow lies on top.
            if ( SpinnerMode != SpinnerModes.Hidden ) {
                Background.Draw( SpriBatch, Game );

                Number1.Draw( SpriBatch, Game );
                Number2.Draw( SpriBatch, Game );
                Number3.Draw( SpriBatch, Game );
                Number4.Draw( SpriBatch, Game );
                Number5.Draw( SpriBatch, Game );
                Number6.Draw( SpriBatch, Game );

                ArrowShadow.Draw( SpriBatch, Game );
                Arrow.Draw( SpriBatch, Game );

                if ( SpinnerMode == SpinnerModes.Started ) {
                    // In Started, a region of Texture_Q_Numebers is drawn at (width / 2 - 66, 108)
                    // before the prompt, so the prompt's outline layers paint over it.
                    SpriBatch.Draw( Game.Texture_Q_Numebers, new Vector2( Game.Screen_Width / 2 - 132 / 2, 108 ),
                                    new Rectangle( 210, 150, 70, 75 ), Color.White );



                    // The prompt is drawn like the other outlined text: seven black copies 3
                    // pixels out, one more at (-6, +6), then green face layers centred at (width /
                    // 2, 140).
                    string StringA = "Press    to spin";

                    Vector2 StringA_Dimentions = Game.Font.MeasureString( StringA );
                    Vector2 StringA_CentrePoint = new Vector2( StringA_Dimentions.X / 2.0f, StringA_Dimentions.Y / 2.0f );
                    Vector2 StringA_Position = new Vector2( Game.Screen_Width / 2 - StringA_Dimentions.X, 120 );
                    int Centrex = Game.Screen_Width / 2;

                    int Centrey = 120 + 20;
                    int Dist = 3;
                    Color AShadowColor = new Color( 100, 195, 25, 255 );

                    StringA_Position.X = Centrex - Dist;
                    StringA_Position.Y = Centrey;
                    SpriBatch.DrawString( Game.Font, StringA, StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );
                    StringA_Position.X = Centrex + Dist;
                    StringA_Position.Y = Centrey;
                    SpriBatch.DrawString( Game.Font, StringA, StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );
                    StringA_Position.X = Centrex;
                    StringA_Position.Y = Centrey + ( Dist + 1 );
                    SpriBatch.DrawString( Game.Font, StringA, StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );
                    StringA_Position.X = Centrex;
                    StringA_Position.Y = Centrey - ( Dist + 1 );
                    SpriBatch.DrawString( Game.Font, StringA, StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );

                    StringA_Position.X = Centrex - Dist;
                    StringA_Position.Y = Centrey - Dist;
                    SpriBatch.DrawString( Game.Font, StringA, StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );

                    StringA_Position.X = Centrex + Dist;
                    StringA_Position.Y = Centrey - Dist;
                    SpriBatch.DrawString( Game.Font, StringA, StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );
                    StringA_Position.X = Centrex + Dist;
                    StringA_Position.Y = Centrey + Dist;
                    SpriBatch.DrawString( Game.Font, StringA, StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );

                    StringA_Position.X = Centrex - ( Dist * 2 );
                    StringA_Position.Y = Centrey + ( Dist * 2 );
                    SpriBatch.DrawString( Game.Font, StringA, StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );

                    StringA_Position.X = Centrex + 1;
                    StringA_Position.Y = Centrey - 1;
                    SpriBatch.DrawString( Game.Font, StringA, StringA_Position, AShadowColor, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );

                    StringA_Position.X = Centrex;
                    StringA_Position.Y = Centrey;
                    SpriBatch.DrawString( Game.Font, StringA, StringA_Position, new Color( 160, 222, 76, 255 ), 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );

                    StringA_Position.X = Centrex - 2;
                    StringA_Position.Y = Centrey + 2;
                    SpriBatch.DrawString( Game.Font, StringA, StringA_Position, AShadowColor, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );
                }

                // The chosen number is drawn a second time, after the arrow, so its growing copy
                // sits above both the board and the arrow.
                if ( SpinnerMode == SpinnerModes.FlyingNumber ) {
                    switch ( FinalNumber ) {
                        case 1:
                            Number1.Draw( SpriBatch, Game );
                            break;
                        case 2:
                            Number2.Draw( SpriBatch, Game );
                            break;
                        case 3:
                            Number3.Draw( SpriBatch, Game );
                            break;
                        case 4:
                            Number4.Draw( SpriBatch, Game );
                            break;
                        case 5:
                            Number5.Draw( SpriBatch, Game );
                            break;
                        case 6:
                            Number6.Draw( SpriBatch, Game );
                            break;
                    } //End switch
                }
            }
        }

        /// <summary>
        /// Puts the spinner in Started and shrinks all six numbers back to 0.65, which undoes any
        /// growth from the last spin. A computer player waits 25 frames before rolling.
        /// </summary>
        public void StartSpinner( bool inCompPlayer ) {
            SpinnerMode = SpinnerModes.Started;
            Spinner_SpinSpeed = SpinnerStartSpeed;

            Number1.SetScale( 0.65f );
            Number2.SetScale( 0.65f );
            Number3.SetScale( 0.65f );
            Number4.SetScale( 0.65f );
            Number5.SetScale( 0.65f );
            Number6.SetScale( 0.65f );

            CompPlayer = inCompPlayer;
            CompPlayerCounter = 25; //Hesitation
        }

        public void update( Game1 Game ) {
            int Modded;

            switch ( SpinnerMode ) { //Rolling is the critical case, i.e. while spining.
                case SpinnerModes.Started:
                    // A human starts the roll on any frame where A reads as pressed on the active
                    // player's controller; the controller index comes from PlayerGamePads.
                    if ( CompPlayer == false ) {
                        if ( Game.GamePads[Game.PlayerGamePads[Game.ActivePlayer]].Buttons.A == ButtonState.Pressed ) {
                            SpinnerMode = SpinnerModes.Rolling;

                            // Random.Next excludes its upper bound, so this gives 100 to 199
                            // frames. The arrow keeps full speed until the counter drops below 90,
                            // which lasts 10 to 109 frames; this range is what varies where the
                            // arrow stops.
                            SpinnerCounter = Game.Rand.Next( 100, 200 );

                            // Friction is reset here because Rolling lowers it; without the reset,
                            // the next spin would begin slowing from its first frame.
                            Spinner_Friction = 1;
                            Spinner_SpinSpeed = SpinnerStartSpeed;
                        }
                    } else {
                        // Counts from 25 down to -1, so the computer's roll starts on the 26th
                        // update after StartSpinner.
                        CompPlayerCounter--;
                        if ( CompPlayerCounter < 0 ) {
                            SpinnerMode = SpinnerModes.Rolling;

                            SpinnerCounter = Game.Rand.Next( 100, 200 );

                            Spinner_Friction = 1;
                            Spinner_SpinSpeed = SpinnerStartSpeed;
                        }
                    }
                    break;

                case SpinnerModes.Rolling: //The critical case.
                    SpinnerCounter--;

                    // Friction falls by 0.00006 each frame, so the slowdown compounds. After m
                    // slowing frames the speed is about 0.25 × e^(-0.00003 m²), which drops under
                    // 0.0015 after about 410 frames.
                    if ( SpinnerCounter < 90 ) {
                        Spinner_Friction -= 0.00006f;
                    }       

                    Spinner_SpinSpeed *= Spinner_Friction;

                    Arrow_Rotation += Spinner_SpinSpeed;
                    
                    // Stopping test: the angle is converted to whole degrees and reduced to
                    // 0..359, then mapped to one of six 60° sectors centred on 0°, 60°, ... 300°.
                    // For example, 14 radians is 802°, and 802 - 2 × 360 = 82, so FinalNumber is
                    // 2.
                    if ( Spinner_SpinSpeed < 0.0015 ) {
                        SpinnerMode = SpinnerModes.FlyingNumber;

                        SpinnerCounter = 150;

                        NumScale = 1.14f; //Scale the number up

                        Modded = (int) MathHelper.ToDegrees( (float) Arrow_Rotation );
                        int Times = Modded / 360;
                        Modded -= Times * 360;

                        // The ranges share their end points and later tests overwrite earlier
                        // ones, so an angle exactly on a boundary goes to the sector tested later:
                        // 30 gives 2, 90 gives 3, and 330 gives 6.
                        if ( Modded <= 30 || Modded >= 330 ) FinalNumber = 1;
                        if ( Modded >= 30 && Modded <= 90 ) FinalNumber = 2;
                        if ( Modded >= 90 && Modded <= 150 ) FinalNumber = 3;
                        if ( Modded >= 150 && Modded <= 210 ) FinalNumber = 4;
                        if ( Modded >= 210 && Modded <= 270 ) FinalNumber = 5;
                        if ( Modded >= 270 && Modded <= 330 ) FinalNumber = 6;
                    }
                    // Plays one click each time the total angle passes the next 60° mark. There is
                    // at most one click per frame, which covers every mark while a frame turns
                    // less than 60°.
                    int Deg = (int) MathHelper.ToDegrees( (float) Arrow_Rotation );
                    if ( Deg > ClickSoundTimer ) {
                        Game.SEInstance_SpinClick[ClickSoundInstanceCount].Play();
                        ClickSoundTimer += 60;

                        ClickSoundInstanceCount++;
                        // Wraps after index 7, so SEInstance_SpinClick needs at least eight
                        // entries.
                        if ( ClickSoundInstanceCount > 7 ) ClickSoundInstanceCount = 0;
                    }

                    break;
                case SpinnerModes.FlyingNumber:
                    SpinnerCounter--;

                    // Growth runs for the first 49 frames, while the counter goes from 149 to 101.
                    // NumScale drops by 0.006 per frame and is clamped at 1 from the 24th frame,
                    // so the growth stops there; on the first frame the scale goes from 0.65 to
                    // about 0.74.
                    if ( SpinnerCounter > 100 ) {
                        NumScale -= 0.006f;
                        if ( NumScale < 1.0f ) NumScale = 1.0f;
                        switch ( FinalNumber ) {
                            case 1:
                                Number1.SetScale( Number1.GetScale() * NumScale );
                                break;
                            case 2:
                                Number2.SetScale( Number2.GetScale() * NumScale );
                                break;
                            case 3:
                                Number3.SetScale( Number3.GetScale() * NumScale );
                                break;
                            case 4:
                                Number4.SetScale( Number4.GetScale() * NumScale );
                                break;
                            case 5:
                                Number5.SetScale( Number5.GetScale() * NumScale );
                                break;
                            case 6:
                                Number6.SetScale( Number6.GetScale() * NumScale );
                                break;
                        }
                    }
                    
                    // The counter reaches 29 on the 121st frame after the arrow stops, and the
                    // spinner hides then.
                    if ( SpinnerCounter < 30 ) {
                        SpinnerMode = SpinnerModes.Hidden;
                    }
                    break;
            } //End Switch
            // Applied on every update in every mode, so the arrow and its shadow always show the
            // current angle.
            Arrow.SetRotation( (float) Arrow_Rotation );
            ArrowShadow.SetRotation( (float) Arrow_Rotation );
        }

        /// <summary>
        /// Holds a number from 1 to 6 once a roll has stopped; before the first stop it is 0.
        /// </summary>
        public int GetFinalNumber() {
            return FinalNumber;
        }

        public SpinnerModes GetMode() {
            return SpinnerMode;
        }

        /// <summary>
        /// Builds every sprite from the one spinner texture, all centred on the middle of the
        /// screen. The arrow's origin (49, 92) is the centre of its 98×184 cell, and the arrow
        /// turns about that point.
        /// </summary>
        public Spinner( Texture2D SpinnerTexture, Game1 Game ) {
            int Width = Game.Screen_Width;
            int Height = Game.Screen_Height;

            Background = new BaseSprite( SpinnerTexture, new Rectangle( 0, 0, 320, 320 ), Width / 2, Height / 2, 160, 160, 0, 1f, false );

            Arrow = new BaseSprite( SpinnerTexture, new Rectangle( 18, 320, 98, 184 ), Width / 2, Height / 2, 49, 92, 0, 1f, false );
            ArrowShadow = new BaseSprite( SpinnerTexture, new Rectangle( 124, 320, 98, 184 ), Width / 2 - 4, Height / 2 + 4, 49, 92, 0, 1f, false );

            Number1 = new BaseSprite( SpinnerTexture, new Rectangle( 320, 8, 62, 108 ), Width / 2, Height / 2 - 90, 31, 54, 0, 0.65f, false );
            Number2 = new BaseSprite( SpinnerTexture, new Rectangle( 412, 10, 78, 106 ), Width / 2 + 80, Height / 2 - 50, 39, 53, 0, 0.65f, false );
            Number3 = new BaseSprite( SpinnerTexture, new Rectangle( 323, 156, 72, 108 ), Width / 2 + 80, Height / 2 + 50, 31, 54, 0, 0.65f, false );
            Number4 = new BaseSprite( SpinnerTexture, new Rectangle( 422, 153, 86, 108 ), Width / 2, Height / 2 + 90, 43, 54, 0, 0.65f, false );
            Number5 = new BaseSprite( SpinnerTexture, new Rectangle( 314, 298, 86, 108 ), Width / 2 - 80, Height / 2 + 50, 33, 54, 0, 0.65f, false );
            Number6 = new BaseSprite( SpinnerTexture, new Rectangle( 422, 298, 86, 108 ), Width / 2 - 80, Height / 2 - 50, 33, 54, 0, 0.65f, false );

            Arrow_Rotation = 0;

            // Starts hidden, so nothing is drawn until StartSpinner runs.
            SpinnerMode = SpinnerModes.Hidden;
        }
    }
}
