/*
 * Checks that a new game, after two frames, sits on the title screen in trial mode with title menu
 * index 0.
 */
using BugRace;
using Xunit;

namespace BugRace.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartOpensOnTheTitleScreenInTrialMode()
        {
            using (var h = new GameHarness())
            {
                h.Frames(2);
                Assert.Equal(MasterGameMode.Play_Title_Screen, h.Game.Game_Mode);
                Assert.True(h.Game.IsDemoMode);
                Assert.Equal(0, h.Game.Title_Menu);
            }
        }
    }
}
