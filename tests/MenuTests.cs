/*
 * Walks the title, help, credits, player-count and player-select menus with virtual pads and
 * checks the menu state after each tap. The title menu answers any controller; the player-count
 * menu answers only the one that started, recorded in StartingGamePad; on player select any pad
 * claims slots but only the starting pad can begin the game. Several taps are followed by one more
 * Frame before Game_Mode is read.
 */
using BugRace;
using Xunit;
using P = BugRace.VirtualGamePad;

namespace BugRace.Tests
{
    public class MenuTests
    {
        [Fact]
        public void TitleMenuMovesWrapsAndPicksOnAnyController()
        {
            using (var h = new GameHarness(pads: 2))
            {
                // Four title entries, 0 to 3, wrapping both ways: up from 0 gives 3 and down from
                // 3 gives 0.
                h.Tap(0, P.DPadUp);
                Assert.Equal(3, h.Game.Title_Menu);
                h.Tap(1, P.DPadDown);
                Assert.Equal(0, h.Game.Title_Menu);
                // Holding the stick down for three frames still moves just one entry, 0 to 1.
                h.Pads[1].SetLeftStick(0, -1);
                h.Frames(3);
                h.Pads[1].SetLeftStick(0, 0);
                h.Frame();
                Assert.Equal(1, h.Game.Title_Menu);
                h.Pads[0].SetLeftStick(0, 1);
                h.Frame();
                h.Pads[0].SetLeftStick(0, 0);
                h.Frame();
                Assert.Equal(0, h.Game.Title_Menu);
                h.Tap(1, P.DPadDown);
                // Entry 1 opens help.
                h.Tap(1, P.A);
                h.Frame();
                Assert.Equal(MasterGameMode.Play_Help_Screen, h.Game.Game_Mode);
            }
        }

        [Fact]
        public void HelpScrollsWithinItsClampAndEachReturnButtonGoesBack()
        {
            using (var h = new GameHarness())
            {
                h.Tap(0, P.DPadDown);
                h.Tap(0, P.A);
                h.Frame();
                Assert.Equal(MasterGameMode.Play_Help_Screen, h.Game.Game_Mode);
                // Help text starts at TextY 240 and the stick scrolls it 3 pixels a frame, stick
                // down lowering it: ten frames give 210. It is clamped to -2200..240: from -2190,
                // five frames would reach -2205 but stop at -2200, and from 230 upward they stop
                // at 240.
                Assert.Equal(240, h.Game.TextY);
                h.Pads[0].SetLeftStick(0, -1);
                h.Frames(10);
                Assert.Equal(210, h.Game.TextY);
                h.Game.TextY = -2190;
                h.Frames(5);
                Assert.Equal(-2200, h.Game.TextY);
                h.Pads[0].SetLeftStick(0, 1);
                h.Frames(10);
                Assert.Equal(-2170, h.Game.TextY);
                h.Game.TextY = 230;
                h.Frames(5);
                Assert.Equal(240, h.Game.TextY);
                h.Pads[0].SetLeftStick(0, 0);
                // B, Back and Start each leave help; D-pad down and A then reopen it from the
                // title.
                foreach (int button in new[] { P.B, P.Back, P.Start })
                {
                    h.Tap(0, button);
                    h.Frame();
                    Assert.Equal(MasterGameMode.Play_Title_Screen, h.Game.Game_Mode);
                    h.Tap(0, P.DPadDown);
                    h.Tap(0, P.A);
                    h.Frame();
                    Assert.Equal(MasterGameMode.Play_Help_Screen, h.Game.Game_Mode);
                }
            }
        }

        [Fact]
        public void CreditsReturnToTheTitleOnBBackOrStart()
        {
            using (var h = new GameHarness())
            {
                foreach (int button in new[] { P.B, P.Back, P.Start })
                {
                    // Two steps up from entry 0 wrap to 3 and then 2, the credits entry; A on
                    // credits does nothing.
                    h.Tap(0, P.DPadUp);
                    h.Tap(0, P.DPadUp);
                    h.Tap(0, P.A);
                    h.Frame();
                    Assert.Equal(MasterGameMode.Play_Credits_Screen, h.Game.Game_Mode);
                    h.Tap(0, P.A);
                    Assert.Equal(MasterGameMode.Play_Credits_Screen, h.Game.Game_Mode);
                    h.Tap(0, button);
                    h.Frame();
                    Assert.Equal(MasterGameMode.Play_Title_Screen, h.Game.Game_Mode);
                }
            }
        }

        [Fact]
        public void QuitGameEndsRun()
        {
            using (var h = new GameHarness())
            {
                // One step up reaches entry 3, whose A makes the game ask its run loop to stop.
                h.Tap(0, P.DPadUp);
                Assert.False(h.RunEnds());
                h.Tap(0, P.A);
                Assert.True(h.RunEnds());
            }
        }

        [Fact]
        public void PlayerNumberMenuListensToTheStartingControllerOnly()
        {
            using (var h = new GameHarness(pads: 2))
            {
                h.Tap(1, P.A);
                h.Frame();
                Assert.Equal(MasterGameMode.Play_Player_Number_Menu, h.Game.Game_Mode);
                // Pad 1 started, so pad 0's Back and A are ignored here and only pad 1's Back
                // returns to the title.
                Assert.Equal(1, h.Game.StartingGamePad);
                h.Tap(0, P.Back);
                h.Tap(0, P.A);
                Assert.Equal(MasterGameMode.Play_Player_Number_Menu, h.Game.Game_Mode);
                h.Tap(1, P.Back);
                h.Frame();
                Assert.Equal(MasterGameMode.Play_Title_Screen, h.Game.Game_Mode);

                h.Tap(1, P.A);
                h.Frame();
                // Y picks four players and leaves every slot unclaimed at -1.
                h.Tap(1, P.Y);
                h.Frame();
                Assert.Equal(MasterGameMode.Play_Player_Select_Menu, h.Game.Game_Mode);
                Assert.Equal(4, h.Game.NumberOfPlayers);
                Assert.Equal(new[] { -1, -1, -1, -1 }, h.Game.PlayerGamePads);
            }
        }

        [Fact]
        public void SoloStartsAtOnceWithTheComputerAsPlayerTwo()
        {
            using (var h = new GameHarness(pads: 3))
            {
                // A on the player-count menu picks solo play: two players, the second the
                // computer, both slots on the starting pad 2.
                h.Tap(2, P.A);
                h.Frame();
                h.Tap(2, P.A);
                h.Frames(2);
                Assert.Equal(MasterGameMode.Play_Main_Game, h.Game.Game_Mode);
                Assert.Equal(2, h.Game.NumberOfPlayers);
                Assert.True(h.Game.ComputerPlayer);
                Assert.Equal(2, h.Game.PlayerGamePads[0]);
                Assert.Equal(2, h.Game.PlayerGamePads[1]);
            }
        }

        [Fact]
        public void PlayerSelectClaimsSlotsAndStartsOnlyWhenAllAreClaimed()
        {
            using (var h = new GameHarness(pads: 2))
            {
                h.Tap(0, P.A);
                h.Frame();
                // X picks three players; Back from player select returns to the count menu.
                h.Tap(0, P.X);
                h.Frame();
                Assert.Equal(MasterGameMode.Play_Player_Select_Menu, h.Game.Game_Mode);
                h.Tap(0, P.Back);
                h.Frame();
                Assert.Equal(MasterGameMode.Play_Player_Number_Menu, h.Game.Game_Mode);
                h.Tap(0, P.X);
                h.Frame();

                // A, B and X claim slots 0, 1 and 2 for the pressing pad; a claimed slot is kept,
                // so pad 0's A leaves slot 0 on pad 1.
                h.Tap(1, P.A);
                h.Tap(0, P.A);
                Assert.Equal(1, h.Game.PlayerGamePads[0]);
                h.Tap(0, P.B);
                // Start does nothing while slot 2 is still open.
                h.Tap(0, P.Start);
                Assert.Equal(MasterGameMode.Play_Player_Select_Menu, h.Game.Game_Mode);
                h.Tap(1, P.X);
                Assert.Equal(new[] { 1, 0, 1, -1 }, h.Game.PlayerGamePads);
                // All three slots are now claimed, yet only pad 0, the starting pad, can start;
                // one pad may hold two slots.
                h.Tap(1, P.Start);
                Assert.Equal(MasterGameMode.Play_Player_Select_Menu, h.Game.Game_Mode);
                h.Tap(0, P.Start);
                h.Frame();
                Assert.Equal(MasterGameMode.Play_Main_Game, h.Game.Game_Mode);
                Assert.Equal(3, h.Game.NumberOfPlayers);
                Assert.False(h.Game.ComputerPlayer);
            }
        }
    }
}
