/*
 * Drives whole turns of the board game through GameHarness by tapping pad buttons and stepping
 * frames, reading private game state by reflection where no public member shows it. TwoPlayerGame
 * starts a match, WaitForQuestion and Answer play the question step, and MoveTo forces the walk
 * onto a chosen square so red, green and final squares can be reached on demand. Tests cover the
 * wave, spin and walk after a right answer, the passed turn after a wrong one, the computer's own
 * turns, missed turns, bonus questions, winning, and the trial question limit.
 */
using System;
using System.Reflection;
using BugRace;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using Xunit;
using P = BugRace.VirtualGamePad;

namespace BugRace.Tests
{
    public class TurnTests
    {
        /// <summary>
        /// Index order matches the Answers array, so answer slot i is chosen by AnswerButtons[i].
        /// </summary>
        private static readonly int[] AnswerButtons = { P.A, P.B, P.X, P.Y };

        /// <summary>
        /// Reads a non-public instance field by name from the object's runtime type; private fields
        /// declared only on a base class are not found this way.
        /// </summary>
        internal static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        // The content manager hands back the asset already loaded under that name. The type is taken
        // from like: Video stands in both MonoGame and the game's video stand-in, so it can't be named here.
        private static T Loaded<T>(ContentManager content, T like, string name)
        {
            return content.Load<T>(name);
        }

        // Two players, started on controller starter + 1; by default slot 1 on controller 1, slot 2 on controller 2.
        internal static GameHarness TwoPlayerGame(int seed = 1, int pads = 2, int starter = 0, int first = 0, int second = 1)
        {
            // The assert at the end guards this tap sequence, so a changed start flow fails here
            // instead of deep inside a later test.
            var h = new GameHarness(pads: pads, seed: seed);
            h.Tap(starter, P.A);
            h.Frame();
            h.Tap(starter, P.B);
            h.Frame();
            h.Tap(first, P.A);
            h.Tap(second, P.B);
            h.Tap(starter, P.Start);
            h.Frame();
            Assert.Equal(MasterGameMode.Play_Main_Game, h.Game.Game_Mode);
            return h;
        }

        internal static void WaitForQuestion(GameHarness h)
        {
            h.Until(() => h.Game.Player_Mode == PlayerModeList.WaitingForAnswer);
        }

        internal static void Answer(GameHarness h, bool correct)
        {
            // The right choice is the index of Answer within Answers; a wrong one is the next slot
            // round, e.g. right 3 gives (3 + 1) % 4 = 0.
            int[] answers = Field<int[]>(h.Game.Game_Question, "Answers");
            int right = Array.IndexOf(answers, Field<int>(h.Game.Game_Question, "Answer"));
            int choice = correct ? right : (right + 1) % 4;
            // PlayerGamePads maps the active player to its controller, so the tap reaches
            // whichever pad that player joined on.
            h.Tap(h.Game.PlayerGamePads[h.Game.ActivePlayer], AnswerButtons[choice]);
        }

        // Answers right, spins, and, once the spin has picked a move, sends the ant to the given square.
        internal static void MoveTo(GameHarness h, int square)
        {
            WaitForQuestion(h);
            Answer(h, true);
            h.Until(() => h.Game.Player_Mode == PlayerModeList.RollDice);
            h.Tap(h.Game.PlayerGamePads[h.Game.ActivePlayer], P.A);
            h.Until(() => h.Game.Player_Mode == PlayerModeList.CorrectAnswer_MoveOn);
            // Overriding the target after the spin has set it makes the landing square independent
            // of the seeded spin result.
            h.Game.Ants[h.Game.ActivePlayer].SetTargetSquare(square);
        }

        [Fact]
        public void CorrectAnswerSpinsAndTheAntWalksTheNumberShown()
        {
            using (var h = TwoPlayerGame())
            {
                // The ant's wave runs before its first question, and the idle and position checks
                // below confirm it ends back on square 1.
                h.Until(() => h.Game.Player_Mode == PlayerModeList.Waving);
                Ant ant = h.Game.Ants[0];
                // The second wave pass stays inside the 11-frame wave sheet.
                int lastWaveFrame = 0;
                // Frame is sampled every step while in Wave_End, keeping the highest value seen.
                h.Until(() =>
                {
                    if (ant.GetMode() == AntModeList.Wave_End) lastWaveFrame = Math.Max(lastWaveFrame, Field<int>(ant, "Frame"));
                    return h.Game.Player_Mode == PlayerModeList.WaitingForAnswer;
                });
                Assert.Equal(10, lastWaveFrame);
                Assert.Equal(AntModeList.Idle, ant.GetMode());
                Assert.Equal(h.Game.PathX[1], ant.GetX());
                Assert.Equal(h.Game.PathY[1], ant.GetY());

                Answer(h, true);
                h.Until(() => h.Game.Player_Mode == PlayerModeList.RollDice);
                // Thirty idle frames show the spinner waits in Started for the player instead of
                // rolling by itself.
                h.Frames(30);
                Assert.Equal(SpinnerModes.Started, h.Game.Game_Spinner.GetMode());
                h.Tap(0, P.A);
                // This is checked straight after the tap with no Frame call, so the tap alone
                // moves the spinner to Rolling.
                Assert.Equal(SpinnerModes.Rolling, h.Game.Game_Spinner.GetMode());
                h.Until(() => h.Game.Player_Mode == PlayerModeList.CorrectAnswer_MoveOn);
                int spun = h.Game.Game_Spinner.GetFinalNumber();
                Assert.InRange(spun, 1, 6);
                // The ant started on square 1, so a spin of 4 targets square 5 and ends at
                // PathX[5], PathY[5].
                Assert.Equal(1 + spun, ant.GetTargetSquare());
                h.Until(() => ant.GetMode() == AntModeList.Idle);
                Assert.Equal(h.Game.PathX[1 + spun], ant.GetX());
                Assert.Equal(h.Game.PathY[1 + spun], ant.GetY());
            }
        }

        [Fact]
        public void WrongAnswerShowsTheRightOneAndPassesTheTurn()
        {
            using (var h = TwoPlayerGame())
            {
                WaitForQuestion(h);
                Answer(h, false);
                // While the ant moves off, the turn still belongs to player 0 and its target stays
                // square 1.
                h.Until(() => h.Game.Player_Mode == PlayerModeList.MovingOffSquare);
                Assert.Equal("Showing_Correct_Answer", Field<object>(h.Game.Game_Question, "QuestionMode").ToString());
                Assert.Equal(0, h.Game.ActivePlayer);
                Assert.Equal(1, h.Game.Ants[0].GetTargetSquare());
                h.Until(() => h.Game.ActivePlayer == 1);
                Assert.Equal(PlayerModeList.StartQuestion, h.Game.Player_Mode);
                // After the turn passes, the ant's Y no longer equals square 1's, showing it
                // stepped off the square.
                Assert.NotEqual(h.Game.PathY[1], h.Game.Ants[0].GetY());
            }
        }

        [Fact]
        public void TheComputerAnswersAndSpinsByItselfInASoloGame()
        {
            // Two A taps on pad 0 start a game with one human; player 1 is then played by the game
            // itself.
            using (var h = new GameHarness(seed: 3))
            {
                h.Tap(0, P.A);
                h.Frame();
                h.Tap(0, P.A);
                h.Frame();
                WaitForQuestion(h);
                Answer(h, false);
                h.Until(() => h.Game.ActivePlayer == 1);
                WaitForQuestion(h);
                // No input is sent for player 1, so leaving WaitingForAnswer for RollDice proves
                // the computer answered, and right.
                h.Until(() => h.Game.Player_Mode != PlayerModeList.WaitingForAnswer);
                Assert.Equal(PlayerModeList.RollDice, h.Game.Player_Mode);
                h.Until(() => h.Game.Player_Mode == PlayerModeList.CorrectAnswer_MoveOn);
                // The computer's spin also starts from square 1, so its target is 1 plus the
                // number shown.
                Assert.Equal(1 + h.Game.Game_Spinner.GetFinalNumber(), h.Game.Ants[1].GetTargetSquare());
                h.Until(() => h.Game.ActivePlayer == 0);
            }
        }

        [Fact]
        public void RedSquarePlaysTheTrialVideoKnocksOutAndCostsTheNextTurn()
        {
            using (var h = TwoPlayerGame())
            {
                MoveTo(h, 6);
                // Square 6 is used here as a red square; landing there switches the master mode to
                // video playback.
                h.Until(() => h.Game.Game_Mode == MasterGameMode.Play_Video);
                // Loaded fetches the Golfball asset from the same content manager, and Assert.Same
                // requires the very instance the game is playing.
                Assert.Same(Loaded(h.Game.Content, h.Game.Video_File, "Golfball"), h.Game.Video_File);
                Assert.Equal(AntModeList.KnockedOut, h.Game.Ants[0].GetMode());
                Assert.True(h.Game.Player_MissAGo[0]);
                Assert.Equal(1, h.Game.ActivePlayer);
                // int.MaxValue lifts the frame limit because the wait lasts as long as the video.
                h.Until(() => h.Game.Game_Mode == MasterGameMode.Play_Main_Game, int.MaxValue);

                WaitForQuestion(h);
                Assert.Equal(1, h.Game.ActivePlayer);
                Answer(h, false);
                h.Until(() => h.Game.ActivePlayer == 0);
                // Player 0's next turn goes to the MissAGo step, which clears the flag and hands
                // the turn straight back to player 1 without moving the ant off square 6.
                h.Until(() => h.Game.Player_Mode == PlayerModeList.MissAGo);
                h.Until(() => h.Game.ActivePlayer == 1);
                Assert.False(h.Game.Player_MissAGo[0]);
                Assert.Equal(6, h.Game.Ants[0].GetTargetSquare());
            }
        }

        [Fact]
        public void GreenSquareGivesTheSamePlayerABonusQuestion()
        {
            using (var h = TwoPlayerGame())
            {
                MoveTo(h, 3);
                h.Until(() => h.Game.Player_Mode == PlayerModeList.Waving);
                // Square 3 is used as a green square; the value 1 returned by Bonus_Turn.Update is
                // pinned here as part of that behaviour.
                Assert.Equal(1, h.Game.Bonus_Turn.Update(h.Game));
                WaitForQuestion(h);
                Assert.Equal(0, h.Game.ActivePlayer);
                Assert.Equal(3, h.Game.Ants[0].GetTargetSquare());
            }
        }

        [Fact]
        public void ReachingTheLastSquareWinsAndTheWinnersAReturnsToTheTitle()
        {
            using (var h = TwoPlayerGame())
            {
                WaitForQuestion(h);
                // Player 0 answers wrong first so that player 1, on controller 1, is the one sent
                // to the last square.
                Answer(h, false);
                h.Until(() => h.Game.ActivePlayer == 1);
                MoveTo(h, 59);
                // The walk to square 59 is long, so a wider frame limit of 20000 is given.
                h.Until(() => h.Game.Game_Mode == MasterGameMode.Play_Win_Game, 20000);
                Assert.Equal(1, h.Game.ActivePlayer);
                h.Until(() => h.Game.VidPlayer.State == MediaState.Stopped, int.MaxValue);
                // Pad 0 belongs to the loser, so its A must leave the win screen in place; only
                // the winner's pad 1 returns to the title.
                h.Tap(0, P.A);
                Assert.Equal(MasterGameMode.Play_Win_Game, h.Game.Game_Mode);
                h.Tap(1, P.A);
                h.Frame();
                Assert.Equal(MasterGameMode.Play_Title_Screen, h.Game.Game_Mode);
            }
        }

        [Fact]
        public void ASoloGamePlayedToTheEndReachesTheWinScreen()
        {
            using (var h = new GameHarness(seed: 5))
            {
                h.Tap(0, P.A);
                h.Frame();
                h.Tap(0, P.A);
                // PlayerAnswer of -1 means no answer yet, so the loop never taps twice on the same
                // question.
                Func<bool> myQuestion = () => h.Game.Player_Mode == PlayerModeList.WaitingForAnswer && h.Game.ActivePlayer == 0
                    && Field<int>(h.Game.Game_Question, "PlayerAnswer") == -1;
                // Requiring Started skips frames where the spinner is already rolling, so one tap
                // is sent per spin.
                Func<bool> mySpin = () => h.Game.Player_Mode == PlayerModeList.RollDice && h.Game.ActivePlayer == 0
                    && h.Game.Game_Spinner.GetMode() == SpinnerModes.Started;
                // Each pass waits until the human must act or someone has won; the computer's
                // turns play out inside that wait, and 200 passes bounds the game.
                for (int turn = 0; turn < 200 && h.Game.Game_Mode != MasterGameMode.Play_Win_Game; turn++)
                {
                    h.Until(() => h.Game.Game_Mode == MasterGameMode.Play_Win_Game
                        || (h.Game.Game_Mode == MasterGameMode.Play_Main_Game && (myQuestion() || mySpin())), int.MaxValue);
                    if (myQuestion()) Answer(h, true);
                    else if (mySpin()) h.Tap(0, P.A);
                }
                Assert.Equal(MasterGameMode.Play_Win_Game, h.Game.Game_Mode);
                // The winner's target is the last square, 59, whichever player won.
                Assert.Equal(59, h.Game.Ants[h.Game.ActivePlayer].GetTargetSquare());
            }
        }

        [Fact]
        public void TrialAsksOnlyTheFiveTimesTableAndTheFullVersionDoesNot()
        {
            using (var h = TwoPlayerGame())
            {
                for (int i = 0; i < 4; i++)
                {
                    WaitForQuestion(h);
                    // In trial mode every question in the first four turns uses 5 as its first
                    // number.
                    Assert.Equal(5, Field<int>(h.Game.Game_Question, "FirstNum"));
                    Answer(h, false);
                    h.Until(() => h.Game.Player_Mode != PlayerModeList.WaitingForAnswer);
                }
            }
            // Guide.IsTrialMode is static and shared by all tests, so it is set back to true in
            // finally, where StartTests and the trial checks expect it.
            Guide.IsTrialMode = false;
            try
            {
                using (var h = TwoPlayerGame(seed: 2))
                {
                    bool other = false;
                    for (int i = 0; i < 4; i++)
                    {
                        WaitForQuestion(h);
                        // Across four questions at least one first number must differ from 5, so a
                        // seed that happened to draw only fives would fail this check.
                        other |= Field<int>(h.Game.Game_Question, "FirstNum") != 5;
                        Answer(h, false);
                        h.Until(() => h.Game.Player_Mode != PlayerModeList.WaitingForAnswer);
                    }
                    Assert.True(other);
                    Assert.False(h.Game.IsDemoMode);
                }
            }
            finally
            {
                Guide.IsTrialMode = true;
            }
        }
    }
}
