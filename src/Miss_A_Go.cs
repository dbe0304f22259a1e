/*
 * Runs a "Miss a turn" notice: after Start it waits 50 frames, plays a sound and shows the text at
 * the screen centre, then hides itself. Update is called once per frame and returns a code that
 * tells the caller whether the notice is still running, has just finished, or is idle. Draw paints
 * the outlined text only while it is visible. Timer, Visible and Running are the only state that
 * changes, and Start resets all three.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BugRace {
    public class Miss_A_Go {
        /// <summary>
        /// Counts down from 200 by one per Update; the sound plays and the text appears when it
        /// reaches 150.
        /// </summary>
        private int Timer;
        private bool Visible;
        /// <summary>
        /// True from Start until the run ends; while it is false, Update returns -1 and changes
        /// nothing.
        /// </summary>
        private bool Running;
        private int x;
        private int y;

    /// <summary>
    /// The text starts hidden and Update turns it on later, so the sound and the text begin on the
    /// same frame.
    /// </summary>
    public void Start() {
        Visible = false;
        Running = true;
        Timer = 200;
    }

    public int Update( Game1 Game ) {
        if ( Running ) {
            Timer--;

            // This is an exact match, so the sound fires once, on the 50th call after Start (200 -
            // 50 = 150).
            if ( Timer == 150 ) {
                Game.SEInstance_MissAGo.Play();
                Visible = true;
            }

            // Ends the run on the 201st call, when Timer reaches -1. Calls 1 to 200 return 1, this
            // call returns 0 once, and later calls return -1 until Start runs again.
            if ( Visible == true && Timer < 0 ) {
                Visible = false;
                Running = false;
                return 0;
            }

            return 1;
        } else
            return -1;

    } //End update

    public void Draw( SpriteBatch spriteBatch, Game1 Game ) {
       // Outline offset in pixels: seven black copies sit 3 pixels out and an eighth at (-6, +6),
       // then red, orange and red face layers are drawn on top.
       int Amount = 3;
       
       if ( Visible ) {
           Vector2 StringA_Position = new Vector2( 1.0f, 1.0f );

           StringA_Position.X = x;
           StringA_Position.Y = y;

           //Centre align these strings.
           Vector2 StringA_Dimentions = Game.Font.MeasureString( "Miss a turn" );
           // Half the measured text size is used as the origin, so x and y mark the centre of the
           // text.
           Vector2 StringA_CentrePoint = new Vector2( StringA_Dimentions.X / 2.0f, StringA_Dimentions.Y / 2.0f );

           //Draw a drop shadow!
           StringA_Position.X = x - Amount;
           StringA_Position.Y = y;
           spriteBatch.DrawString( Game.Font, "Miss a turn", StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );
           StringA_Position.X = x + Amount;
           StringA_Position.Y = y;
           spriteBatch.DrawString( Game.Font, "Miss a turn", StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );
           StringA_Position.X = x;
           StringA_Position.Y = y + Amount + 1;
           spriteBatch.DrawString( Game.Font, "Miss a turn", StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );
           StringA_Position.X = x;
           StringA_Position.Y = y - Amount - 1;
           spriteBatch.DrawString( Game.Font, "Miss a turn", StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );

           StringA_Position.X = x - Amount;
           StringA_Position.Y = y - Amount;
           spriteBatch.DrawString( Game.Font, "Miss a turn", StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );

           StringA_Position.X = x + Amount;
           StringA_Position.Y = y - Amount;
           spriteBatch.DrawString( Game.Font, "Miss a turn", StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );
           StringA_Position.X = x + Amount;
           StringA_Position.Y = y + Amount;
           spriteBatch.DrawString( Game.Font, "Miss a turn", StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );

           StringA_Position.X = x - ( Amount * 2 );
           StringA_Position.Y = y + ( Amount * 2 );
           spriteBatch.DrawString( Game.Font, "Miss a turn", StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );

           StringA_Position.X = x + 1;
           StringA_Position.Y = y - 1;
           spriteBatch.DrawString( Game.Font, "Miss a turn", StringA_Position, Color.Red, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );

           StringA_Position.X = x;
           StringA_Position.Y = y;
           spriteBatch.DrawString( Game.Font, "Miss a turn", StringA_Position, Color.Orange, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );

           StringA_Position.X = x - 2;
           StringA_Position.Y = y + 2;
           spriteBatch.DrawString( Game.Font, "Miss a turn", StringA_Position, Color.Red, 0.0f, StringA_CentrePoint, 1f, SpriteEffects.None, 0 );

       }
    }

    /// <summary>
    /// The notice stays at the screen centre and remains idle, with Update returning -1, until
    /// Start runs.
    /// </summary>
    public Miss_A_Go( int inScreenWidth, int inScreenHeight ) {
        x = inScreenWidth / 2;
        y = inScreenHeight / 2;

        Visible = false;
        Running = false;
        Timer = 200;
    }  

    } //End class


} //End namespace
