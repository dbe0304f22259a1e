/*
 * Shows the active player's name as a large outlined title that shrinks and slides down the
 * screen, with a small icon drawn beside it. SetPlayer starts the effect and picks the horizontal
 * position, Update shrinks and moves the title once per frame, and TurnOff hides it. Draw reads
 * the name, the controller index and the computer-player flag from the game on every call, so the
 * title follows whichever player is active when it is drawn. The constructor cuts the five icons
 * from one texture.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BugRace {
    public class PlayerName {
        /// <summary>
        /// Icons for controller indices 0 to 3 and for the computer player; each is a 75x75 cell of
        /// the texture passed to the constructor.
        /// </summary>
        private BaseSprite Guide1;
        private BaseSprite Guide2;
        private BaseSprite Guide3;
        private BaseSprite Guide4;
        private BaseSprite GuideAI;

        protected float x;
        protected float y;
        /// <summary>
        /// Start x for human players, 60 pixels left of the screen centre; AI_X is the centre
        /// itself. With a 1280-pixel-wide screen these are 580 and 640.
        /// </summary>
        protected float Player_X;
        protected float AI_X;
        /// <summary>
        /// Scale of both the text and the icon; SetPlayer sets it to 3 and Update brings it down
        /// toward 1.
        /// </summary>
        protected float Scale;
        private bool Visible;

        public void TurnOff() {
            Visible = false;
        }

        /// <summary>
        /// Resets the animation to scale 3 at y = 50 and shows the title. Only -1 selects the
        /// centred position; every other value uses Player_X.
        /// </summary>
        public void SetPlayer( int PlayerNum ) {
            Visible = true;
            Scale = 3.0f;
            y = 50.0f;

            if ( PlayerNum == -1 ) //-1 is for the computer player
                x = AI_X;
            else
                x = Player_X;    
        }

        public void Update() {
            // Each call removes 0.06 of scale and moves the title down 16 pixels. Starting from 3,
            // it takes 34 calls to pass 1, ending near scale 0.96 at y = 50 + 34 * 16 = 594; after
            // that, Update changes nothing.
            if ( Scale > 1.0f ) {
                Scale -= 0.06f;
                y += 16f;
            }
        }

        public void Draw( SpriteBatch spriteBatch, Game1 Game ) {
            Vector2 StringA_Position = new Vector2( 1.0f, 1.0f );
            // Outline offset in screen pixels. It does not grow with Scale, so the outline looks
            // thinner relative to the text while the text is large.
            int Amount = 3;

            // The name is looked up before the visibility test, so Game.ActivePlayer must be a
            // valid index into PlayerNames even while the title is hidden.
            string Text = Game.PlayerNames[Game.ActivePlayer];

            if ( Visible ) {

                //Centre align these strings.
                Vector2 StringA_Dimentions = Game.Font.MeasureString( Text );
                // Positions are cut to whole pixels before the offsets are added. The copies are
                // seven black outline layers, a deeper black shadow at (-6, +6), then red, orange
                // and red faces.
                Vector2 StringA_CentrePoint = new Vector2( StringA_Dimentions.X / 2.0f, StringA_Dimentions.Y / 2.0f );

                //Draw a drop shadow!
                StringA_Position.X = (int) x - Amount;
                StringA_Position.Y = (int) y;
                spriteBatch.DrawString( Game.Font, Text, StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, Scale, SpriteEffects.None, 0 );
                StringA_Position.X = (int) x + Amount;
                StringA_Position.Y = (int) y;
                spriteBatch.DrawString( Game.Font, Text, StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, Scale, SpriteEffects.None, 0 );
                StringA_Position.X = (int) x;
                StringA_Position.Y = (int) y + ( Amount + 1 );
                spriteBatch.DrawString( Game.Font, Text, StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, Scale, SpriteEffects.None, 0 );
                StringA_Position.X = (int) x;
                StringA_Position.Y = (int) y - ( Amount + 1 );
                spriteBatch.DrawString( Game.Font, Text, StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, Scale, SpriteEffects.None, 0 );

                StringA_Position.X = (int) x - Amount;
                StringA_Position.Y = (int) y - Amount;
                spriteBatch.DrawString( Game.Font, Text, StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, Scale, SpriteEffects.None, 0 );

                StringA_Position.X = (int) x + Amount;
                StringA_Position.Y = (int) y - Amount;
                spriteBatch.DrawString( Game.Font, Text, StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, Scale, SpriteEffects.None, 0 );
                StringA_Position.X = (int) x + Amount;
                StringA_Position.Y = (int) y + Amount;
                spriteBatch.DrawString( Game.Font, Text, StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, Scale, SpriteEffects.None, 0 );

                StringA_Position.X = (int) x - ( Amount * 2 );
                StringA_Position.Y = (int) y + ( Amount * 2 );
                spriteBatch.DrawString( Game.Font, Text, StringA_Position, Color.Black, 0.0f, StringA_CentrePoint, Scale, SpriteEffects.None, 0 );

                StringA_Position.X = (int) x + 1;
                StringA_Position.Y = (int) y - 1;
                spriteBatch.DrawString( Game.Font, Text, StringA_Position, Color.Red, 0.0f, StringA_CentrePoint, Scale, SpriteEffects.None, 0 );

                StringA_Position.X = (int) x;
                StringA_Position.Y = (int) y;
                spriteBatch.DrawString( Game.Font, Text, StringA_Position, Color.Orange, 0.0f, StringA_CentrePoint, Scale, SpriteEffects.None, 0 );

                StringA_Position.X = (int) x - 2;
                StringA_Position.Y = (int) y + 2;
                spriteBatch.DrawString( Game.Font, Text, StringA_Position, Color.Red, 0.0f, StringA_CentrePoint, Scale, SpriteEffects.None, 0 );


           // The AI icon is used only when ComputerPlayer is set and player index 1 is active; in
           // every other case the player's controller index picks the icon.
           bool Comp = false;
           if ( Game.ComputerPlayer == true && Game.ActivePlayer == 1 ) Comp = true;

           if ( !Comp ) {
               // Controller indices 0 to 3 pick Guide1 to Guide4; any other value draws no icon.
               switch ( Game.PlayerGamePads[Game.ActivePlayer] ) {
                   case 0:
                       // The icon is placed from StringA_Position, which still holds the last face
                       // copy at (x - 2, y + 2), so reordering the draws above moves the icon. Its
                       // origin X is the negated half-width of the name, so the placement depends
                       // on the length of the name.
                       Guide1.SetX( StringA_Position.X + 30.0f );
                       Guide1.SetY( StringA_Position.Y - 10.0f );
                       Guide1.SetScale( Scale );
                       Guide1.SetOrigin( new Vector2( StringA_CentrePoint.X * -1.0f, 32 ) );
                       Guide1.Draw( spriteBatch, Game );
                       break;
                   case 1:
                       Guide2.SetX( StringA_Position.X + 30.0f );
                       Guide2.SetY( StringA_Position.Y - 10.0f );
                       Guide2.SetScale( Scale );
                       Guide2.SetOrigin( new Vector2( StringA_CentrePoint.X * -1.0f, 32 ) );
                       Guide2.Draw( spriteBatch, Game );
                       break;
                   case 2:
                       Guide3.SetX( StringA_Position.X + 30.0f );
                       Guide3.SetY( StringA_Position.Y - 10.0f );
                       Guide3.SetScale( Scale );
                       Guide3.SetOrigin( new Vector2( StringA_CentrePoint.X * -1.0f, 32 ) );
                       Guide3.Draw( spriteBatch, Game );
                       break;
                   case 3:
                       Guide4.SetX( StringA_Position.X + 30.0f );
                       Guide4.SetY( StringA_Position.Y - 10.0f );
                       Guide4.SetScale( Scale );
                       Guide4.SetOrigin( new Vector2( StringA_CentrePoint.X * -1.0f, 32 ) );
                       Guide4.Draw( spriteBatch, Game );
                       break;
               } //End switch
               
           } else { //Is computer player
               GuideAI.SetX( StringA_Position.X + 30.0f );
               GuideAI.SetY( StringA_Position.Y - 10.0f );
               GuideAI.SetScale( Scale );
               GuideAI.SetOrigin( new Vector2( StringA_CentrePoint.X * -1.0f, 32 ) );
               GuideAI.Draw( spriteBatch, Game );
           }

            } //End visible

        } //End draw

        public PlayerName( int inScreenWidth, int inScreenHeight, Texture2D inTexture ) {
            Visible = false;
            
            // The screen width is halved with integer division before the result is stored as a
            // float.
            AI_X = inScreenWidth / 2;
            Player_X = inScreenWidth / 2 - 60;

            // SetPlayer overwrites this starting value of x.
            x = Player_X;

        //For the controller helper!
             Guide1 = new BaseSprite( inTexture,
                 new Rectangle( 0, 0, 75, 75 ), 20.0f, 20.0f, 37, 37, 0, 1.0f, false );

             // The cells form a grid: the top row holds the icons for indices 0 and 1, and the
             // second row holds indices 2 and 3, followed by the AI icon at x = 150. All five
             // share the origin (37, 37), about the middle of a cell.
             Guide2 = new BaseSprite( inTexture,
                 new Rectangle( 75, 0, 75, 75 ), 20.0f, 20.0f, 37, 37, 0, 1.0f, false );

             Guide3 = new BaseSprite( inTexture,
                 new Rectangle( 0, 75, 75, 75 ), 20.0f, 20.0f, 37, 37, 0, 1.0f, false );

             Guide4 = new BaseSprite( inTexture,
                 new Rectangle( 75, 75, 75, 75 ), 20.0f, 20.0f, 37, 37, 0, 1.0f, false );

             GuideAI = new BaseSprite( inTexture,
                 new Rectangle( 150, 75, 75, 75 ), 20.0f, 20.0f, 37, 37, 0, 1.0f, false );                
        }
    } //End class

} //End namespace
