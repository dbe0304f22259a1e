/*
 * Shows a "Bonus Turn" banner that drops from the top of the screen and bounces to rest on the
 * screen's vertical centre. Start arms it, Update advances the fall once per frame and reports
 * whether the banner is still showing, and Draw paints the outlined text only while it is visible.
 * The fields hold all of the animation state, so Start must run before each showing; until then
 * Update returns 0 and Draw paints nothing.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BugRace {
    public class BonusTurn {
        /// <summary>
        /// Frames left before the banner hides. Update decrements it first, so the 120 set by Start
        /// gives 120 calls that return 1, and the 121st call returns 0.
        /// </summary>
        private int Timer;
        private bool Visible;
        private int x;
        private int y;
        /// <summary>
        /// Resting line, half the screen height, set once in the constructor; the centre of the
        /// text bounces on this line.
        /// </summary>
        private int y_Center;
        /// <summary>
        /// Vertical speed in pixels per frame, positive downward; y holds whole pixels, so the
        /// speed is rounded on each step.
        /// </summary>
        private float y_Speed;

        /// <summary>
        /// Restarts from the top with a downward speed of 8; x and y_Center keep the values the
        /// constructor gave them.
        /// </summary>
        public void Start() {
            Visible = true;
            Timer = 120;
            y_Speed = 8.0f;
            y = 0;
        }

        public int Update( Game1 Game ) {
            if ( Visible ) {
                Timer--;
                if ( Timer < 0 ) {
                    Visible = false;
                    return 0;
                }

                y_Speed += 5.0f; //gravity
                // Rounds half up for positive speeds: the first frame after Start gives 8 + 5 =
                // 13, so y moves from 0 to 13. Negative speeds truncate toward zero, so -2.3 moves
                // the text up by 1.
                y += (int) ( y_Speed + 0.5 );

                // On passing the centre line the text is clamped back to it, and the speed is cut
                // to 70% and reversed, e.g. 20 down becomes 14 up, so each bounce is lower than
                // the last.
                if ( y > y_Center ) {
                    y = y_Center;
                    y_Speed *= 0.7f;

                    y_Speed = -y_Speed;

                    // Bounces whose rebound speed is 3 or less make no sound, so the small
                    // settling hops are silent.
                    if ( Math.Abs( y_Speed ) > 3.0f ) {
                        Game.SE_Instance_Bonus.Play();
                    }

                } 
                  
                // Returns 1 while the banner is showing, and 0 once it has hidden or before Start
                // has run.
                return 1;
            }
  
            return 0;

         } //End update

        public void Draw( SpriteBatch spriteBatch, Game1 Game ) {
            // Outline offset in pixels. Seven black copies sit this far out, and an eighth sits at
            // (-6, +6) as a deeper shadow.
            int Amount = 3;
            if ( Visible ) {
                Vector2 StringA_Position = new Vector2( 1.0f, 1.0f );

                StringA_Position.X = x;
                StringA_Position.Y = y;

                //Centre align these strings.
                Vector2 StringA_Dimentions = Game.Font.MeasureString( "Bonus Turn" );
                // With the half-size as the origin, each position marks the centre of the text, so
                // x and y place the middle of the banner.
                Vector2 StringA_CentrePoint = new Vector2( StringA_Dimentions.X / 2.0f, StringA_Dimentions.Y / 2.0f );

                //Draw a drop shadow!
                StringA_Position.X = x - Amount;
                StringA_Position.Y = y;
                spriteBatch.DrawString( Game.Font, "Bonus Turn", StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );
                StringA_Position.X = x + Amount;
                StringA_Position.Y = y;
                spriteBatch.DrawString( Game.Font, "Bonus Turn", StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );
                StringA_Position.X = x;
                StringA_Position.Y = y + Amount + 1;
                spriteBatch.DrawString( Game.Font, "Bonus Turn", StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );
                StringA_Position.X = x;
                StringA_Position.Y = y - Amount - 1;
                spriteBatch.DrawString( Game.Font, "Bonus Turn", StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );

                StringA_Position.X = x - Amount;
                StringA_Position.Y = y - Amount;
                spriteBatch.DrawString( Game.Font, "Bonus Turn", StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );

                StringA_Position.X = x + Amount;
                StringA_Position.Y = y - Amount;
                spriteBatch.DrawString( Game.Font, "Bonus Turn", StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );
                StringA_Position.X = x + Amount;
                StringA_Position.Y = y + Amount;
                spriteBatch.DrawString( Game.Font, "Bonus Turn", StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );

                StringA_Position.X = x - ( Amount * 2 );
                StringA_Position.Y = y + ( Amount * 2 );
                spriteBatch.DrawString( Game.Font, "Bonus Turn", StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );

                // Face layers: light green at (+1, -1), white at the centre, then light green at
                // (-2, +2). All copies share layer depth 0, so when the batch draws in call order,
                // later copies cover earlier ones.
                StringA_Position.X = x + 1;
                StringA_Position.Y = y - 1;
                spriteBatch.DrawString( Game.Font, "Bonus Turn", StringA_Position, Color.LightGreen, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );

                StringA_Position.X = x;
                StringA_Position.Y = y;
                spriteBatch.DrawString( Game.Font, "Bonus Turn", StringA_Position, Color.White, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );

                StringA_Position.X = x - 2;
                StringA_Position.Y = y + 2;
                spriteBatch.DrawString( Game.Font, "Bonus Turn", StringA_Position, Color.LightGreen, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );

            }
        }

        /// <summary>
        /// Centres the banner horizontally. Start overwrites Timer, and Visible stays false until
        /// Start runs.
        /// </summary>
        public BonusTurn( int inScreenWidth, int inScreenHeight ) {
            x = inScreenWidth / 2;
            y = 0;
            y_Center = inScreenHeight / 2;

            Visible = false;
     
            Timer = 100;
        }    
    } //End class


} //End namespace
