// Stand-in start for a machine with no game controller: it runs the real game and mirrors the
// keyboard onto virtual controller 1 every frame. A/B/X/Y keys = buttons, arrow keys = D-pad,
// Page Up/Page Down = left stick up/down, Enter = Start, Backspace = Back, F12 = unplug/plug back.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace BugRace
{
    public static class KeyboardStart
    {
        static void Main(string[] args)
        {
            using (Game1 game = new Game1())
            {
                game.Components.Add(new KeyboardGamePad(game));
                game.Run();
            }
        }
    }

    public class KeyboardGamePad : GameComponent
    {
        private readonly VirtualGamePad Pad = new VirtualGamePad();
        private bool F12WasDown;

        public KeyboardGamePad(Game game) : base(game)
        {
        }

        public override void Update(GameTime gameTime)
        {
            KeyboardState State = Keyboard.GetState();
            bool F12 = State.IsKeyDown(Keys.F12);
            if (F12 && !F12WasDown)
            {
                if (Pad.IsPluggedIn) Pad.Unplug(); else Pad.PlugIn();
            }
            F12WasDown = F12;

            Pad.SetButton(VirtualGamePad.A, State.IsKeyDown(Keys.A));
            Pad.SetButton(VirtualGamePad.B, State.IsKeyDown(Keys.B));
            Pad.SetButton(VirtualGamePad.X, State.IsKeyDown(Keys.X));
            Pad.SetButton(VirtualGamePad.Y, State.IsKeyDown(Keys.Y));
            Pad.SetButton(VirtualGamePad.Start, State.IsKeyDown(Keys.Enter));
            Pad.SetButton(VirtualGamePad.Back, State.IsKeyDown(Keys.Back));
            Pad.SetButton(VirtualGamePad.DPadUp, State.IsKeyDown(Keys.Up));
            Pad.SetButton(VirtualGamePad.DPadDown, State.IsKeyDown(Keys.Down));
            Pad.SetButton(VirtualGamePad.DPadLeft, State.IsKeyDown(Keys.Left));
            Pad.SetButton(VirtualGamePad.DPadRight, State.IsKeyDown(Keys.Right));
            Pad.SetLeftStick(0, State.IsKeyDown(Keys.PageUp) ? 1 : State.IsKeyDown(Keys.PageDown) ? -1 : 0);
        }
    }
}
