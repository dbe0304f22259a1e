/*
 * Plays real games on several virtual controllers and checks which controller the game listens to
 * at each point: the pause menu, a player's lost controller during a turn, and the reconnect
 * prompts on the menus and the win screen. Each step is a harness frame, so a press, an unplug or
 * a plug-in reaches the game on the next Frame call. Reconnect flags are read from the game's
 * ReconnectController array, indexed as each test uses it.
 */
using BugRace;
using Microsoft.Xna.Framework.Media;
using Xunit;
using P = BugRace.VirtualGamePad;

namespace BugRace.Tests
{
    public class ControllerTests
    {
        // Four controllers; started on controller 3, player 1 on controller 4, player 2 on controller 3.
        private static GameHarness GameOnOtherControllers()
        {
            // Pads are counted from 0 in code, so the comment's controller 4 is Pads[3]; a -1 slot
            // has no controller.
            var h = TurnTests.TwoPlayerGame(pads: 4, starter: 2, first: 3, second: 2);
            Assert.Equal(new[] { 3, 2, -1, -1 }, h.Game.PlayerGamePads);
            return h;
        }

        /// <summary>
        /// Selected is the highlighted pause entry: it opens at 1, and a step right sets it to 0,
        /// the entry whose A sends the game back to the title screen.
        /// </summary>
        private static int Selected(GameHarness h)
        {
            return TurnTests.Field<int>(h.Game.ThePauseMenu, "Selected");
        }

        private static bool[] Reconnect(GameHarness h)
        {
            return TurnTests.Field<bool[]>(h.Game, "ReconnectController");
        }

        // Unplugging the controller raises the reconnect flag; plugging it back clears it.
        private static void LoseAndReturn(GameHarness h, int pad, int flag)
        {
            // One frame is enough each way, because Unplug and PlugIn push the change to SDL and
            // Frame pumps SDL's events before the game updates.
            h.Pads[pad].Unplug();
            h.Frame();
            Assert.True(Reconnect(h)[flag]);
            h.Pads[pad].PlugIn();
            h.Frame();
            Assert.False(Reconnect(h)[flag]);
        }

        [Fact]
        public void PauseMenuFollowsTheControllerOfThePlayerWhoOpenedIt()
        {
            using (var h = GameOnOtherControllers())
            {
                TurnTests.WaitForQuestion(h);
                h.Tap(2, P.Back);
                Assert.Equal(1, h.Game.Pause_QuitMenu);
                Assert.Equal(1, Selected(h));
                // Pad 3, player 1's controller, cannot close the menu that pad 2 opened.
                h.Tap(3, P.B);
                Assert.Equal(1, h.Game.Pause_QuitMenu);
                // A stick push and release, one frame each, moves the selection one step, as D-pad
                // right does.
                h.Pads[2].SetLeftStick(1, 0);
                h.Frame();
                h.Pads[2].SetLeftStick(0, 0);
                h.Frame();
                Assert.Equal(0, Selected(h));
                h.Tap(2, P.DPadLeft);
                Assert.Equal(1, Selected(h));
                h.Tap(2, P.DPadRight);
                Assert.Equal(0, Selected(h));
                h.Tap(2, P.B);
                Assert.Equal(0, h.Game.Pause_QuitMenu);

                foreach (int close in new[] { P.Back, P.A })
                {
                    h.Tap(2, P.Back);
                    Assert.Equal(1, h.Game.Pause_QuitMenu);
                    h.Tap(2, close);
                    Assert.Equal(0, h.Game.Pause_QuitMenu);
                }
                TurnTests.Answer(h, false);
                h.Until(() => h.Game.ActivePlayer == 1);

                // With the turn passed to player 2, player 1's pad can still open the menu and
                // quit to the title.
                h.Tap(3, P.Back);
                h.Tap(3, P.DPadRight);
                h.Tap(3, P.A);
                h.Frame();
                Assert.Equal(MasterGameMode.Play_Title_Screen, h.Game.Game_Mode);
            }
        }

        [Fact]
        public void LosingAPlayersControllerFreezesTheTurnUntilItIsBack()
        {
            using (var h = GameOnOtherControllers())
            {
                TurnTests.WaitForQuestion(h);
                // Unplugging the active player's pad raises only flag 0 and holds the turn in
                // WaitingForAnswer; meanwhile Back on pad 2 opens no pause menu.
                h.Pads[3].Unplug();
                h.Frames(30);
                Assert.Equal(1, h.Game.Pause_ReconnectControllers);
                Assert.True(Reconnect(h)[0]);
                Assert.False(Reconnect(h)[1]);
                Assert.Equal(PlayerModeList.WaitingForAnswer, h.Game.Player_Mode);
                h.Tap(2, P.Back);
                Assert.Equal(0, h.Game.Pause_QuitMenu);

                h.Pads[3].PlugIn();
                h.Frame();
                Assert.Equal(0, h.Game.Pause_ReconnectControllers);
                Assert.False(Reconnect(h)[0]);
                TurnTests.Answer(h, false);
                h.Until(() => h.Game.ActivePlayer == 1);
            }
        }

        [Fact]
        public void TheStartingControllerIsAskedBackOnTheMenus()
        {
            using (var h = new GameHarness(pads: 3))
            {
                // Pad 1 starts the game, so on the player-count and player-select menus its flag 1
                // is raised and cleared.
                h.Tap(1, P.A);
                h.Frame();
                LoseAndReturn(h, 1, 1);

                h.Tap(1, P.Y);
                h.Frame();
                Assert.Equal(MasterGameMode.Play_Player_Select_Menu, h.Game.Game_Mode);
                LoseAndReturn(h, 1, 1);
            }
        }

        [Fact]
        public void OnTheWinScreenTheWinnersControllerIsAskedBack()
        {
            using (var h = GameOnOtherControllers())
            {
                TurnTests.WaitForQuestion(h);
                TurnTests.Answer(h, false);
                h.Until(() => h.Game.ActivePlayer == 1);
                TurnTests.MoveTo(h, 59);
                h.Until(() => h.Game.Game_Mode == MasterGameMode.Play_Win_Game, 20000);
                // The video stops on wall-clock time, so the frame limit is lifted and only
                // Until's 60-second cap bounds the wait.
                h.Until(() => h.Game.VidPlayer.State == MediaState.Stopped, int.MaxValue);
                h.Frame();
                // Pad 1 has no player, so unplugging it raises no flag; pad 2, the winner's, does.
                h.Pads[1].Unplug();
                h.Frame();
                Assert.False(Reconnect(h)[1]);
                h.Pads[1].PlugIn();
                LoseAndReturn(h, 2, 1);
                h.Tap(2, P.A);
                h.Frame();
                Assert.Equal(MasterGameMode.Play_Title_Screen, h.Game.Game_Mode);
            }
        }
    }
}
