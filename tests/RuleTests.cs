/*
 * Checks single rules against the real classes, using one harness for its graphics device and
 * Game1: the number the spinner picks for a resting angle, the numbers a question draws, where an
 * ant steps off a square, and how the board camera is clamped. Two subclasses reach protected
 * state: one forces the spinner into its last roll step, the other reads the question's fields and
 * button rows.
 */
using System;
using BugRace;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace BugRace.Tests
{
    public class RuleTests
    {
        private class StoppingSpinner : Spinner
        {
            public StoppingSpinner(Texture2D texture, Game1 game) : base(texture, game) { }

            // Lets the arrow come to rest at the given angle and returns the number it picks.
            public int StopAt(float degrees, Game1 game)
            {
                // The roll is set up so that a single update ends it at the given angle, with no
                // speed left to turn the arrow; the assert checks that it ended before the number
                // is read.
                SpinnerMode = SpinnerModes.Rolling;
                Arrow_Rotation = MathHelper.ToRadians(degrees);
                Spinner_SpinSpeed = 0;
                Spinner_Friction = 1;
                SpinnerCounter = 100;
                ClickSoundTimer = int.MaxValue;
                update(game);
                Assert.Equal(SpinnerModes.FlyingNumber, GetMode());
                return GetFinalNumber();
            }
        }

        private class OpenQuestion : TheQuestion
        {
            public OpenQuestion(Texture2D texture) : base(texture) { }
            public int[] Choices { get { return Answers; } }
            public int Product { get { return Answer; } }
            public int First { get { return FirstNum; } }
            public int Second { get { return SecondNum; } }
            /// <summary>
            /// Digits shown on buttons A, B, X and Y in that order, with -1 in a place that shows
            /// nothing.
            /// </summary>
            public int[][] Rows { get { return new[] { PrintAnswerA, PrintAnswerB, PrintAnswerX, PrintAnswerY }; } }
        }

        [Fact]
        public void SpinnerAngleFallsInSixtyDegreeSectorsWithBordersToTheLaterCheck()
        {
            using (var h = new GameHarness())
            {
                var spinner = new StoppingSpinner(new Texture2D(h.Game.GraphicsDevice, 512, 512), h.Game);
                // Whole degrees after the fold: 0.5 reads as 0, 30.5 as 30 and so on.
                var cases = new (float Degrees, int Number)[] {
                    (0.5f, 1), (29.5f, 1), (30.5f, 2), (89.5f, 2), (90.5f, 3), (150.5f, 4), (210.5f, 5),
                    (270.5f, 6), (330.5f, 6), (331.5f, 1), (359.5f, 1), (765.5f, 2) };
                // Sixty-degree sectors from 30: 30 to 89 give 2, 90 gives 3, 150 gives 4, 210
                // gives 5, 270 and 330 give 6, and 331 round to 29 give 1. Angles past a turn fold
                // back first: 765.5 less two turns is 45.5, read as 45, giving 2.
                foreach (var c in cases)
                    Assert.True(c.Number == spinner.StopAt(c.Degrees, h.Game), c.Degrees + " degrees");
            }
        }

        [Fact]
        public void QuestionHasFourDistinctPositiveAnswersOneTheProductOnTheFourButtons()
        {
            using (var h = new GameHarness())
            {
                var question = new OpenQuestion(new Texture2D(h.Game.GraphicsDevice, 512, 512));
                foreach (bool trial in new[] { true, false })
                {
                    // In trial play the first factor must be 5; otherwise both factors run 2 to
                    // 12. 300 draws per mode give the random choices room to reach their limits.
                    h.Game.IsDemoMode = trial;
                    for (int i = 0; i < 300; i++)
                    {
                        question.SetUpQuestion(640, 360, false, h.Game);
                        Assert.InRange(question.First, trial ? 5 : 2, trial ? 5 : 12);
                        Assert.InRange(question.Second, 2, 12);
                        Assert.Equal(question.First * question.Second, question.Product);
                        int[] choices = question.Choices;
                        // The four choices must differ, be positive and include the product
                        // exactly once.
                        Assert.Equal(4, new System.Collections.Generic.HashSet<int>(choices).Count);
                        Assert.All(choices, c => Assert.True(c > 0));
                        Assert.Single(choices, c => c == question.Product);
                        for (int button = 0; button < 4; button++)
                        {
                            // Digits are joined left to right, skipping -1: a row of 4 then 2
                            // reads as 42, which must equal that button's choice.
                            int shown = 0;
                            foreach (int digit in question.Rows[button])
                                if (digit != -1) shown = shown * 10 + digit;
                            Assert.Equal(choices[button], shown);
                        }
                    }
                }
            }
        }

        [Fact]
        public void StepOffSpotDependsOnTheSquaresDirectionAndTheAnt()
        {
            // Offsets for ants 0 to 3, in Compass order.
            int[,,] offsets = {
                { { 12, -46 }, { -12, -46 }, { 32, -38 }, { -32, -38 } },
                { { 50, -34 }, { 34, -50 }, { 56, -12 }, { 12, -56 } },
                { { 60, 12 }, { 60, -12 }, { 50, 32 }, { 50, -32 } },
                { { 34, 50 }, { 50, 32 }, { 12, 58 }, { 58, 12 } },
                { { -12, 60 }, { 12, 60 }, { -32, 50 }, { 32, 50 } },
                { { -50, 34 }, { -34, 50 }, { -58, 12 }, { -12, 58 } },
                { { -60, -12 }, { -60, 12 }, { -50, -32 }, { -50, 32 } },
                { { -34, -50 }, { -50, -34 }, { -12, -58 }, { -58, -12 } } };
            using (var h = new GameHarness())
            {
                var texture = new Texture2D(h.Game.GraphicsDevice, 512, 512);
                // Each ant stands at (500, 900) and targets its own square, 20 plus its number, so
                // each check reads one square's StepOffDirection; the spot is the ant's position
                // plus the table's offset, so direction 0 and ant 2 give (532, 862).
                h.Game.Ants = new Ant[4];
                for (int ant = 0; ant < 4; ant++)
                {
                    h.Game.Ants[ant] = new Ant(texture, 0, 0, 128, 0, 12, 4, 64, 110, 0, 1, true);
                    h.Game.Ants[ant].SetX(500);
                    h.Game.Ants[ant].SetY(900);
                    h.Game.Ants[ant].SetTargetSquare(20 + ant);
                }
                // One entry for each of the 60 squares.
                Assert.Equal(60, h.Game.StepOffDirection.Length);
                for (int direction = 0; direction < 8; direction++)
                {
                    for (int ant = 0; ant < 4; ant++)
                    {
                        // Casting 0 to 7 to Compass walks the table's rows in order.
                        h.Game.StepOffDirection[20 + ant] = (Game1.Compass)direction;
                        Vector2 spot = h.Game.CalcDestinationOffSquare(ant);
                        Assert.Equal(new Vector2(500 + offsets[direction, ant, 0], 900 + offsets[direction, ant, 1]), spot);
                    }
                }
            }
        }

        [Fact]
        public void CameraStaysInsideTheBoardWhetherPanningOrFollowing()
        {
            using (var h = new GameHarness())
            {
                var texture = new Texture2D(h.Game.GraphicsDevice, 64, 48);
                // The board is 2048 by 1536; its position is 640 minus the centred point's x and
                // 360 minus its y.
                var board = new GameBoard(texture, new Rectangle(0, 0, 2048, 1536), 640, 360);
                h.Game.Ants = new[] { new Ant(texture, 0, 0, 16, 0, 1, 4, 8, 8, 0, 1, true) };

                // One step of 8 pixels from the start point (1024, 768).
                board.SetBoardMode(BoardStates.Moveing, 1024, 1000);
                // After that step the point's y is 776, so GetY is 360 - 776 = -416.
                board.Update(h.Game);
                Assert.Equal(360 - 776, board.GetY());

                board.SetBoardMode(BoardStates.Moveing, -500, -500);
                // A target off the top-left stops with the point clamped to (640, 360), giving
                // position (0, 0); the loop allows at most 400 updates for it.
                for (int i = 0; i < 400 && board.GetBoardMode() != BoardStates.Stopped; i++) board.Update(h.Game);
                Assert.Equal(BoardStates.Stopped, board.GetBoardMode());
                Assert.Equal(new Vector2(0, 0), new Vector2(board.GetX(), board.GetY()));

                board.SetBoardMode(BoardStates.Moveing, 5000, 5000);
                for (int i = 0; i < 400 && board.GetBoardMode() != BoardStates.Stopped; i++) board.Update(h.Game);
                // The far limit is the board size less the screen point: 2048 - 640 = 1408 and
                // 1536 - 360 = 1176.
                Assert.Equal(new Vector2(640 - 1408, 360 - 1176), new Vector2(board.GetX(), board.GetY()));

                // Following uses the ant's position as it is when inside the limits and clamps it
                // the same way otherwise: (10, 1530) becomes (640, 1176).
                board.SetBoardMode(BoardStates.FollowAnt, 0, 0);
                h.Game.Ants[0].SetX(1000);
                h.Game.Ants[0].SetY(800);
                board.Update(h.Game);
                Assert.Equal(new Vector2(640 - 1000, 360 - 800), new Vector2(board.GetX(), board.GetY()));
                h.Game.Ants[0].SetX(10);
                h.Game.Ants[0].SetY(1530);
                board.Update(h.Game);
                Assert.Equal(new Vector2(0, 360 - 1176), new Vector2(board.GetX(), board.GetY()));
            }
        }
    }
}
