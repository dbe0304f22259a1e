/*
 * Runs one multiplication question with four candidate answers, one per gamepad face button, as a
 * frame-driven state machine. SetUpQuestion picks the factors, builds three positive wrong answers
 * distinct from the product and from each other, shuffles all four into Answers, and splits each
 * value into digit glyph indices and screen positions. Update is called once per frame: it takes
 * the active player's newly pressed button, or a computer pick after a delay, and slides the
 * chosen answer into the question line. It then holds a tick or a cross, plus the corrected line
 * after a wrong answer, and returns -1 while running, 1 after a correct answer and 0 after a wrong
 * one. Draw renders from the same fields, and shows nothing until SetUpQuestion has set Visiblity.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BugRace
{
    /// <summary>
    /// Construct once with the sprite texture, then call SetUpQuestion for each new question and
    /// Update and Draw every frame; one instance is reused across questions because every
    /// per-question field is rewritten by SetUpQuestion.
    /// </summary>
    public class TheQuestion
    {
        /// <summary>
        /// The factors and Answer are replaced by SetUpQuestion. PlayerAnswer is -1 while no button
        /// has been chosen and 0 to 3 for A, B, X, Y afterwards, which is also the index into
        /// Answers.
        /// </summary>
        protected int FirstNum = 12, SecondNum = 12, Answer = 144, PlayerAnswer = -1;
        /// <summary>
        /// Counts down once per Update in demo mode from the 360 set by SetUpQuestion; Draw shows
        /// the trial notice while it is above zero.
        /// </summary>
        private int DemoModeTimer;
        
        /// <summary>
        /// Glyph indices into Numbers for the question line and for its corrected copy, with -1 in
        /// unused slots. Nine slots hold the longest line: two 2-digit factors plus three glyphs
        /// give 7, the last glyph is overwritten, and a 3-digit answer brings the count to 9.
        /// </summary>
        protected int[] QuestionChars = new int[9], QuestionCharsCorrectAnswer = new int[9];
        /// <summary>
        /// When false Draw returns at once; set by SetUpQuestion and cleared during the last 20
        /// frames of the final displays.
        /// </summary>
        private bool Visiblity;
        /// <summary>
        /// Fifteen glyph sprites cut from the shared texture; the values stored in the char and
        /// PrintAnswer arrays index this array directly.
        /// </summary>
        protected BaseSprite[] Numbers;
        /// <summary>
        /// Drawn around the answer cluster only while choosing or moving the answer, faded with
        /// Answers_Alpha.
        /// </summary>
        protected BaseSprite ButtonA, ButtonB, ButtonX, ButtonY;
        protected BaseSprite TickMark, Cross;
        /// <summary>
        /// Tens and units digit of each factor, for example 12 gives 1 and 2, and 7 gives 0 and 7.
        /// </summary>
        protected int FirstNum_Tens, FirstNum_Units, SecondNum_Tens, SecondNum_Units;
        /// <summary>
        /// The four candidates in button order A, B, X, Y; after SetUpQuestion exactly one equals
        /// Answer and all are positive and different.
        /// </summary>
        protected int[] Answers;
        /// <summary>
        /// Up to three digits of each candidate and of the correct answer, most significant first,
        /// with trailing -1 for unused places, so 56 is stored as 5, 6, -1.
        /// </summary>
        protected int[] PrintAnswerA, PrintAnswerB, PrintAnswerX, PrintAnswerY, PrintCorrectAnswer;
        /// <summary>
        /// Position of each candidate's first digit; the chosen one is moved to Print_Answer_Dest,
        /// the slot of the question line's last glyph.
        /// </summary>
        protected Vector2 Print_AnswerA_Coords, Print_AnswerB_Coords, Print_AnswerX_Coords, Print_AnswerY_Coords, Print_Answer_Dest;
        /// <summary>
        /// Per-frame steps of the two moves in PositioningAnswer, each sized so its move takes
        /// about 25 frames.
        /// </summary>
        protected float Print_Answer_Speed, Question_X, Dest_Question_X, Dest_Question_Speed;
        /// <summary>
        /// Used slot counts of QuestionChars and QuestionCharsCorrectAnswer; Answers_Alpha is the 0
        /// to 255 fade shared by the buttons, the unchosen answers and the last question glyph.
        /// </summary>
        protected int QuestionTotalNumOfChars, CorrectQuestionTotalNumOfChars, Answers_Alpha;
        /// <summary>
        /// When CompPlayer is true the pad is ignored and a random answer is picked once
        /// CompPlayerTimer falls below zero.
        /// </summary>
        protected bool CompPlayer;
        protected int CompPlayerTimer;
        
        #region [Methods]

        /// <summary>
        /// Stages of one question in the order Update moves through them: wait for a choice, slide
        /// it into the line, pause, judge, then either the correct display or the wrong display
        /// followed by the corrected line.
        /// </summary>
        private enum QuestionModes
        {
            WaitingForAnswer,
            PositioningAnswer,
            ShowingAnswer ,
            CheckingAnswer,
            Answer_Correct ,
            Answer_Wrong,
            Finished,
            Showing_Correct_Answer,
            NotActive
        }

        /// <summary>
        /// The default value of the field is WaitingForAnswer (0), so a new instance already waits
        /// for input; SetUpQuestion also sets it.
        /// </summary>
        private QuestionModes QuestionMode;
        /// <summary>
        /// Frame countdown for the timed stages; each stage sets it on entry and ends once it drops
        /// below zero, one update after it reaches 0.
        /// </summary>
        private int QuestionTimer;

        /// <summary>
        /// Advances one frame. Answer_Correct and Showing_Correct_Answer never change the mode when
        /// they finish, so once they have returned 1 or 0 every later call returns the same value
        /// until SetUpQuestion starts a new question.
        /// </summary>
        public int Update(Game1 Game)
        {
            // The demo countdown runs in every stage, so the trial notice disappears on time
            // however long the player takes.
            if (Game.IsDemoMode)
            {
                DemoModeTimer--;
            }
            
            // Scratch values for the chosen answer's position and distances; each stage that reads
            // them assigns them first.
            float fTempCoords_X = 1, fTempCoords_Y = 1, Distance = 1;
            switch (QuestionMode)
            {
                case QuestionModes.WaitingForAnswer:
                    //Waiting for the player to answer.
                    if (CompPlayer == false)
                    {
                        // A button counts only on the frame it goes from released to pressed, so
                        // holding it does not repeat. The pad is the one mapped to the active
                        // player, and if several buttons are newly pressed on one frame the later
                        // checks win, Y over X over B over A.
                        if (Game.GamePads[Game.PlayerGamePads[Game.ActivePlayer]].Buttons.A == ButtonState.Pressed && 
                            Game.GamePads_Last[Game.PlayerGamePads[Game.ActivePlayer]].Buttons.A == ButtonState.Released)
                        {
                            PlayerAnswer = 0;
                        }
                        if (Game.GamePads[Game.PlayerGamePads[Game.ActivePlayer]].Buttons.B == ButtonState.Pressed &&
                            Game.GamePads_Last[Game.PlayerGamePads[Game.ActivePlayer]].Buttons.B == ButtonState.Released)
                        {
                            PlayerAnswer = 1;
                        }
                        if (Game.GamePads[Game.PlayerGamePads[Game.ActivePlayer]].Buttons.X == ButtonState.Pressed &&
                            Game.GamePads_Last[Game.PlayerGamePads[Game.ActivePlayer]].Buttons.X == ButtonState.Released)
                        {
                            PlayerAnswer = 2;
                        }
                        if (Game.GamePads[Game.PlayerGamePads[Game.ActivePlayer]].Buttons.Y == ButtonState.Pressed &&
                            Game.GamePads_Last[Game.PlayerGamePads[Game.ActivePlayer]].Buttons.Y == ButtonState.Released)
                        {
                            PlayerAnswer = 3;
                        }
                    }
                    else
                    {
                        // Starts at 60 from SetUpQuestion, so the computer answers on the 61st
                        // update of the question.
                        CompPlayerTimer--;
                        
                        if (CompPlayerTimer < 0)
                        {
                            //Choose a random answer, up to four tries at the correct one.
                            for (int TempC = 0; TempC < 4; TempC++)
                            {
                                // Each try picks one of four distinct values, so it hits the
                                // product with chance 1/4, and the chance of a correct pick within
                                // four tries is 1 - 0.75^4, about 68%. If every try misses, the
                                // last pick stands.
                                PlayerAnswer = Game.Rand.Next(4);
                                if (Answers[PlayerAnswer] == Answer)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    //An answer has been given.
                    if (PlayerAnswer != -1)
                    {
                        // PlayerAnswer is now 0 to 3, so the move starts in this same frame.
                        Game.SE_Instance_ButtonClick.Play();
                        QuestionMode = QuestionModes.PositioningAnswer;

                        //Calculate the position of the question
                        Dest_Question_X = Game.Screen_Width / 2 - (QuestionTotalNumOfChars + ((Answer > 9) ? 1 : 0) + ((Answer > 99) ? 1 : 0)) * 60 / 2;
                        // Dest_Question_X centres the final line: the slot count still includes
                        // the glyph the answer will overwrite, and one or two slots of 60 pixels
                        // are added for a 2- or 3-digit correct answer, even when another
                        // candidate was chosen. For 7 × 8 = 56 with 5 slots on a 1280-pixel screen
                        // it is 640 - 6 * 60 / 2 = 460, and the answer's target X is 460 + 4 * 60
                        // = 700.
                        Print_Answer_Dest.X = Dest_Question_X + (QuestionTotalNumOfChars - 1) * 60;
                        // The answer lands on the same row as the question line.
                        Print_Answer_Dest.Y = Game.Screen_Height / 2 - 70;

                        //Calculate the distance from the answer to its destination.
                        if (PlayerAnswer == 0)
                        {
                            Distance = Vector2.Distance(Print_Answer_Dest, Print_AnswerA_Coords);
                        }
                        if (PlayerAnswer == 1)
                        {
                            Distance = Vector2.Distance(Print_Answer_Dest, Print_AnswerB_Coords);
                        }
                        if (PlayerAnswer == 2)
                        {
                            Distance = Vector2.Distance(Print_Answer_Dest, Print_AnswerX_Coords);
                        }
                        if (PlayerAnswer == 3)
                        {
                            Distance = Vector2.Distance(Print_Answer_Dest, Print_AnswerY_Coords);
                        }
                        // Dividing by 25 makes the chosen answer arrive in about 25 frames
                        // whatever its starting distance.
                        Print_Answer_Speed = Distance / 25;

                        //Calculate the speed of the question.
                        Distance = Dest_Question_X - Question_X;
                        // Question_X starts 260 pixels left of centre, so when the middles passed
                        // to SetUpQuestion match the screen size, Dest_Question_X is 260 - 30 per
                        // extra answer digit, 200 to 260 pixels, to the right, and this speed is
                        // positive; PositioningAnswer clamps only rightward movement.
                        Dest_Question_Speed = Distance / 25;
                    }
                    break;

                case QuestionModes.PositioningAnswer:
                    // AnswerOK records that the question line has reached Dest_Question_X and
                    // QuestionOK that the chosen answer has reached its slot; the stage ends only
                    // when both are set.
                    int AnswerOK = 0;
                    int QuestionOK = 0;
                    //position the question
                    Question_X += Dest_Question_Speed;
                    // Clamps the last step so the line stops exactly on its target.
                    if (Question_X > Dest_Question_X)
                    {
                        Question_X = Dest_Question_X;
                        AnswerOK = 1;
                    }
                    // Fades the buttons, unchosen answers and the glyph being covered by 15 per
                    // frame, reaching 0 after 17 frames (255 / 15).
                    Answers_Alpha -= 15;
                    if (Answers_Alpha < 0)
                    {
                        Answers_Alpha = 0;
                    }

                    //position the chosen answer
                    switch (PlayerAnswer)
                    {
                        case 0:
                            fTempCoords_X = Print_AnswerA_Coords.X;
                            fTempCoords_Y = Print_AnswerA_Coords.Y;
                            break;
                        case 1:
                            fTempCoords_X = Print_AnswerB_Coords.X;
                            fTempCoords_Y = Print_AnswerB_Coords.Y;
                            break;
                        case 2:
                            fTempCoords_X = Print_AnswerX_Coords.X;
                            fTempCoords_Y = Print_AnswerX_Coords.Y;
                            break;
                        case 3:
                            fTempCoords_X = Print_AnswerY_Coords.X;
                            fTempCoords_Y = Print_AnswerY_Coords.Y;
                            break;
                    }
                    Distance = Vector2.Distance(Print_Answer_Dest, new Vector2(fTempCoords_X, fTempCoords_Y));
                    // Within one step of the target the answer snaps to the rounded destination,
                    // which prevents overshoot and keeps a zero-length vector away from Normalize;
                    // otherwise it moves Print_Answer_Speed along the unit direction.
                    if (Distance <= Print_Answer_Speed)
                    {
                        fTempCoords_X = (int)(Print_Answer_Dest.X + 0.5f);
                        fTempCoords_Y = (int)(Print_Answer_Dest.Y + 0.5f);

                        QuestionOK = 1;
                    }
                    else
                    {
                        Vector2 Slope = new Vector2(Print_Answer_Dest.X - fTempCoords_X, Print_Answer_Dest.Y - fTempCoords_Y);
                        Slope.Normalize();
                        fTempCoords_X += Slope.X * Print_Answer_Speed;
                        fTempCoords_Y += Slope.Y * Print_Answer_Speed;
                    }

                    // Writes the moved position back into the coordinate field read above.
                    switch (PlayerAnswer)
                    {
                        case 0:
                            Print_AnswerA_Coords.X = fTempCoords_X;
                            Print_AnswerA_Coords.Y = fTempCoords_Y;
                            break;
                        case 1:
                            Print_AnswerB_Coords.X = fTempCoords_X;
                            Print_AnswerB_Coords.Y = fTempCoords_Y;
                            break;
                        case 2:
                            Print_AnswerX_Coords.X = fTempCoords_X;
                            Print_AnswerX_Coords.Y = fTempCoords_Y;
                            break;
                        case 3:
                            Print_AnswerY_Coords.X = fTempCoords_X;
                            Print_AnswerY_Coords.Y = fTempCoords_Y;
                            break;
                    }
                    // Both moves are done, so the chosen digits now become part of the question
                    // line.
                    if (QuestionOK == 1 && AnswerOK == 1)
                    {
                        QuestionMode = QuestionModes.ShowingAnswer;
                        // Pause of about 40 frames before the answer is judged.
                        QuestionTimer = 40;

                        // Takes a copy of the line before the last glyph is overwritten, so the
                        // corrected line shares the factors and glyphs and differs only in its
                        // answer digits.
                        for (int TempC = 0; TempC < 9; TempC++)
                        {
                            QuestionCharsCorrectAnswer[TempC] = QuestionChars[TempC];
                        }

                        // Restores full alpha because Draw fades the last slot with Answers_Alpha,
                        // and that slot now holds the answer's last digit.
                        Answers_Alpha = 255;

                        // Drops the last glyph so the answer's first digit overwrites its slot.
                        // For 7 × 8 with 56 chosen, the count goes from 5 to 4, digits 5 and 6
                        // fill slots 4 and 5, and the count ends at 6.
                        QuestionTotalNumOfChars--;
                        // Separate counters are needed because QuestionTotalNumOfChars stays the
                        // base index inside the loop; both start equal and each grows by the
                        // digits copied.
                        int TempTotalNumOfChars = QuestionTotalNumOfChars, TempCorrectQuestionTotalNumOfChars = QuestionTotalNumOfChars;
                        // Trailing -1 places are skipped, and since digits are stored most
                        // significant first the copied ones stay contiguous.
                        for (int TempC = 0; TempC < 3; TempC++)
                        {
                            if (PlayerAnswer == 0)
                            {
                                if (PrintAnswerA[TempC] != -1)
                                {
                                    QuestionChars[QuestionTotalNumOfChars + TempC] = PrintAnswerA[TempC];
                                    TempTotalNumOfChars++;
                                }
                            }
                            if (PlayerAnswer == 1)
                            {
                                if (PrintAnswerB[TempC] != -1)
                                {
                                    QuestionChars[QuestionTotalNumOfChars + TempC] = PrintAnswerB[TempC];
                                    TempTotalNumOfChars++;
                                }
                            }
                            if (PlayerAnswer == 2)
                            {
                                if (PrintAnswerX[TempC] != -1)
                                {
                                    QuestionChars[QuestionTotalNumOfChars + TempC] = PrintAnswerX[TempC];
                                    TempTotalNumOfChars++;
                                }
                            }
                            if (PlayerAnswer == 3)
                            {
                                if (PrintAnswerY[TempC] != -1)
                                {
                                    QuestionChars[QuestionTotalNumOfChars + TempC] = PrintAnswerY[TempC];
                                    TempTotalNumOfChars++;
                                }
                            }

                            // The correct answer's digits go into the copy whichever candidate was
                            // chosen.
                            if (PrintCorrectAnswer[TempC] != -1)
                            {
                                QuestionCharsCorrectAnswer[QuestionTotalNumOfChars + TempC] = PrintCorrectAnswer[TempC];
                                TempCorrectQuestionTotalNumOfChars++;
                            }
                        }
                        QuestionTotalNumOfChars = TempTotalNumOfChars;
                        CorrectQuestionTotalNumOfChars = TempCorrectQuestionTotalNumOfChars;
                    }

                    break;

                case QuestionModes.ShowingAnswer:
                    QuestionTimer--;
                    if (QuestionTimer < 0)
                    {
                        QuestionMode = QuestionModes.CheckingAnswer;
                    }
                    break;

                case QuestionModes.CheckingAnswer:
                    // Judged by value against Answer; the candidates are all different, so only
                    // the slot holding the product matches.
                    if (Answers[PlayerAnswer] == Answer)
                    {
                        QuestionMode = QuestionModes.Answer_Correct;
                        // Draw shows the tick over the last slot for these 120 frames.
                        QuestionTimer = 120;

                        Game.SE_Instance_CorrectAnswer.Play();
                    }
                    else
                    {
                        QuestionMode = QuestionModes.Answer_Wrong;
                        QuestionTimer = 120;

                        Game.SE_Instance_WrongAnswer.Play();
                    }
                    break;

                case QuestionModes.Answer_Correct:
                    QuestionTimer--;
                    // The question vanishes for the final 20 frames before the result is reported.
                    if (QuestionTimer < 20)
                    {
                        Visiblity = false;
                    }
                    if (QuestionTimer < 0)
                    {
                        return (1);//Continue and exit.
                    }
                    break;

                // The cross stays for 120 frames, then the corrected line is added below for 220
                // more.
                case QuestionModes.Answer_Wrong:
                    QuestionTimer--;
                    if (QuestionTimer < 0)
                    {
                        QuestionMode = QuestionModes.Showing_Correct_Answer;
                        QuestionTimer = 220;
                    }
                    break;

                case QuestionModes.Showing_Correct_Answer:
                    QuestionTimer--;
                    if (QuestionTimer < 20)
                    {
                        Visiblity = false;
                    }
                    if (QuestionTimer < 0)
                    {
                        return (0);//Continue and restart.
                    }
                    break;
            }

            // Still running; the caller keeps calling Update.
            return (-1);//Continue
        }

        /// <summary>
        /// Prepares a new question and resets the state to WaitingForAnswer. The middles given here
        /// place the answers and the starting question line, while Update and Draw use
        /// Game.Screen_Width / 2 and Game.Screen_Height / 2, so the answers line up with the
        /// buttons only when these are equal.
        /// </summary>
        public void SetUpQuestion(int Screen_Width_Mid, int Screen_Height_Mid, bool inCompPlayer, Game1 Game)
        {
            CompPlayer = inCompPlayer;
            CompPlayerTimer = 60;
            DemoModeTimer = 360;

            // With an exclusive upper bound, as in System.Random, Next(2, 13) gives factors from 2
            // to 12.
            FirstNum = Game.Rand.Next(2, 13);
            SecondNum = Game.Rand.Next(2, 13);

            if (Game.IsDemoMode)
            {
                // Demo mode fixes the first factor at 5; the second stays random.
                FirstNum = 5; 
            }

            Answer = FirstNum * SecondNum;

            // Splits each factor into digits, for example 12 gives tens 1 and units 2.
            FirstNum_Tens = FirstNum / 10;
            FirstNum_Units = FirstNum - (FirstNum_Tens * 10);

            SecondNum_Tens = SecondNum / 10;
            SecondNum_Units = SecondNum - (SecondNum_Tens * 10);
            
            int[] Local_Answers = new int[4];
            
            
            // Slot 0 holds the product; CreateRandomAnswers fills slots 1 to 3 from it.
            Local_Answers[0] = FirstNum * SecondNum;
            float Tweak = 0;


            
            //Loop until we have found some suitable random answers.
            while (true)
            {
                // Retries until all three wrong answers are positive and all four values differ.
                // Positivity also keeps -1 free to mark used slots in the shuffle below. Tweak
                // grows by 0.5 per failure up to 5 and is truncated, so the upper offset bound
                // widens by 1 every second retry. For 2 × 2 = 4 with Tweak 0, both factor-shifted
                // candidates can only be 0, 2, 6 or 8, and 0 is rejected.
                CreateRandomAnswers(ref Local_Answers, (int)Tweak, Game);

                if (Local_Answers[1] > 0 && Local_Answers[2] > 0 && Local_Answers[3] > 0 &&
                    Local_Answers[0] != Local_Answers[1] && Local_Answers[0] != Local_Answers[2] && Local_Answers[0] != Local_Answers[3] &&
                    Local_Answers[1] != Local_Answers[2] && Local_Answers[1] != Local_Answers[3] &&
                    Local_Answers[2] != Local_Answers[3])
                {
                    
                    break;
                }

                Tweak += 0.5f;
                if (Tweak > 5)
                {
                    Tweak = 5;
                }
            }

            //Randomly sort them
            int Answer_X = Screen_Width_Mid + 260, Answer_Y = Screen_Height_Mid - 70;

            Answers[0] = -1;
            Answers[1] = -1;
            Answers[2] = -1;
            Answers[3] = -1;

            // Shuffle by rejection: a random source slot is copied and marked -1; if it was
            // already taken, the copied -1 leaves TempC unchanged and the same target slot is
            // retried, so the loop ends once all four sources are used.
            for (int TempC = 0; TempC < 4; ) 
            {
                int RandIndex = Game.Rand.Next(0, 4);

                Answers[TempC] = Local_Answers[RandIndex];
                Local_Answers[RandIndex] = -1;

                if (Answers[TempC] != -1) 
                {
                    TempC++;
                }
            }


            #region [Print the question]
              
            // Each value is split into hundreds, tens and units: 144 gives 1, 4, 4, while 56 gives
            // 0, 5, 6 and is stored as 5, 6, -1 so no leading zero is drawn.
            int Local_Num100s, Local_Num10s, Local_Num1s;

            //The correct answer.
            
            Local_Num100s = Answer / 100;
            Local_Num10s = (Answer - (Local_Num100s * 100)) / 10;
            Local_Num1s = Answer - ((Local_Num100s * 100) + (Local_Num10s * 10));

            if (Answer > 99)
            {
                PrintCorrectAnswer[0] = Local_Num100s;
                PrintCorrectAnswer[1] = Local_Num10s;
                PrintCorrectAnswer[2] = Local_Num1s;
            }
            if (Answer > 9 && Answer < 100)
            {
                PrintCorrectAnswer[0] = Local_Num10s;
                PrintCorrectAnswer[1] = Local_Num1s;
                PrintCorrectAnswer[2] = -1;
            }
            if (Answer < 10)
            {
                PrintCorrectAnswer[0] = Local_Num1s;
                PrintCorrectAnswer[1] = -1;
                PrintCorrectAnswer[2] = -1;
            }
            
            //Answer A
            Local_Num100s = Answers[0] / 100;
            Local_Num10s = (Answers[0] - (Local_Num100s * 100)) / 10;
            Local_Num1s = Answers[0] - ((Local_Num100s * 100) + (Local_Num10s * 10));
            // The answer cluster is centred at Answer_X, 260 pixels right of the middle, and
            // Answer_Y, 70 above it. Candidate A sits 135 pixels below that row and is centred by
            // moving 30 pixels left per extra digit, half of the 60-pixel digit spacing.
            if (Answers[0] > 99)
            {
                PrintAnswerA[0] = Local_Num100s;
                PrintAnswerA[1] = Local_Num10s;
                PrintAnswerA[2] = Local_Num1s;
                Print_AnswerA_Coords.X = Answer_X - 60;
            }
            if (Answers[0] > 9 && Answers[0] < 100)
            {
                PrintAnswerA[0] = Local_Num10s;
                PrintAnswerA[1] = Local_Num1s;
                PrintAnswerA[2] = -1;
                Print_AnswerA_Coords.X = Answer_X - 30;
            }
            if (Answers[0] < 10)
            {
                PrintAnswerA[0] = Local_Num1s;
                PrintAnswerA[1] = -1;
                PrintAnswerA[2] = -1;
                Print_AnswerA_Coords.X = Answer_X;
            }
            Print_AnswerA_Coords.Y = Answer_Y + 135;


            //Answer B
            Local_Num100s = Answers[1] / 100;
            Local_Num10s = (Answers[1] - (Local_Num100s * 100)) / 10;
            Local_Num1s = Answers[1] - ((Local_Num100s * 100) + (Local_Num10s * 10));
            // Candidate B sits right of the cluster and starts 123 pixels right of its centre
            // whatever its length, so longer values extend away from the buttons.
            if (Answers[1] > 99)
            {
                PrintAnswerB[0] = Local_Num100s;
                PrintAnswerB[1] = Local_Num10s;
                PrintAnswerB[2] = Local_Num1s;
                Print_AnswerB_Coords.X = Answer_X + 123;
            }
            if (Answers[1] > 9 && Answers[1] < 100)
            {
                PrintAnswerB[0] = Local_Num10s;
                PrintAnswerB[1] = Local_Num1s;
                PrintAnswerB[2] = -1;
                Print_AnswerB_Coords.X = Answer_X + 123;
            }
            if (Answers[1] < 10)
            {
                PrintAnswerB[0] = Local_Num1s;
                PrintAnswerB[1] = -1;
                PrintAnswerB[2] = -1;
                Print_AnswerB_Coords.X = Answer_X + 123;
            }
            Print_AnswerB_Coords.Y = Answer_Y;


            //Answer X
            Local_Num100s = Answers[2] / 100;
            Local_Num10s = (Answers[2] - (Local_Num100s * 100)) / 10;
            Local_Num1s = Answers[2] - ((Local_Num100s * 100) + (Local_Num10s * 10));
            // Candidate X sits left of the cluster and its start moves 65 pixels further left per
            // extra digit (123, 188, 253), so longer values also extend away from the buttons.
            if (Answers[2] > 99)
            {
                PrintAnswerX[0] = Local_Num100s;
                PrintAnswerX[1] = Local_Num10s;
                PrintAnswerX[2] = Local_Num1s;
                Print_AnswerX_Coords.X = Answer_X - 253;
            }
            if (Answers[2] > 9 && Answers[2] < 100)
            {
                PrintAnswerX[0] = Local_Num10s;
                PrintAnswerX[1] = Local_Num1s;
                PrintAnswerX[2] = -1;
                Print_AnswerX_Coords.X = Answer_X - 188;
            }
            if (Answers[2] < 10)
            {
                PrintAnswerX[0] = Local_Num1s;
                PrintAnswerX[1] = -1;
                PrintAnswerX[2] = -1;
                Print_AnswerX_Coords.X = Answer_X - 123;
            }
            Print_AnswerX_Coords.Y = Answer_Y;


            //Answer Y
            Local_Num100s = Answers[3] / 100;
            Local_Num10s = (Answers[3] - (Local_Num100s * 100)) / 10;
            Local_Num1s = Answers[3] - ((Local_Num100s * 100) + (Local_Num10s * 10));
            // Candidate Y sits 135 pixels above the cluster's row and is centred the same way as
            // A.
            if (Answers[3] > 99)
            {
                PrintAnswerY[0] = Local_Num100s;
                PrintAnswerY[1] = Local_Num10s;
                PrintAnswerY[2] = Local_Num1s;
                Print_AnswerY_Coords.X = Answer_X - 60;
            }
            if (Answers[3] > 9 && Answers[3] < 100)
            {
                PrintAnswerY[0] = Local_Num10s;
                PrintAnswerY[1] = Local_Num1s;
                PrintAnswerY[2] = -1;
                Print_AnswerY_Coords.X = Answer_X - 30;
            }
            if (Answers[3] < 10)
            {
                PrintAnswerY[0] = Local_Num1s;
                PrintAnswerY[1] = -1;
                PrintAnswerY[2] = -1;
                Print_AnswerY_Coords.X = Answer_X;
            }
            Print_AnswerY_Coords.Y = Answer_Y - 135;

            // Resets the choice so the first Update waits for a fresh answer.
            QuestionMode = QuestionModes.WaitingForAnswer;
            Visiblity = true;
            PlayerAnswer = -1;

            // Builds the question line: the first factor's digits, glyph 10, the second factor's
            // digits, then glyphs 13 and 14, with the last one overwritten later by the chosen
            // answer. The four digit-count cases give 7, 6, 6 or 5 slots and fill the rest with
            // -1.
            if (FirstNum > 9 && SecondNum > 9)
            {
                QuestionChars[0] = FirstNum_Tens;
                QuestionChars[1] = FirstNum_Units;
                QuestionChars[2] = 10;
                QuestionChars[3] = SecondNum_Tens;
                QuestionChars[4] = SecondNum_Units;
                QuestionChars[5] = 13;
                QuestionChars[6] = 14;
                QuestionChars[7] = -1;
                QuestionChars[8] = -1;
                QuestionTotalNumOfChars = 7;
            }
            if (FirstNum < 10 && SecondNum > 9)
            {
                QuestionChars[0] = FirstNum_Units;
                QuestionChars[1] = 10;
                QuestionChars[2] = SecondNum_Tens;
                QuestionChars[3] = SecondNum_Units;
                QuestionChars[4] = 13;
                QuestionChars[5] = 14;
                QuestionChars[6] = -1;
                QuestionChars[7] = -1;
                QuestionChars[8] = -1;
                QuestionTotalNumOfChars = 6;
            }
            if (FirstNum > 9 && SecondNum < 10)
            {
                QuestionChars[0] = FirstNum_Tens;
                QuestionChars[1] = FirstNum_Units;
                QuestionChars[2] = 10;
                QuestionChars[3] = SecondNum_Units;
                QuestionChars[4] = 13;
                QuestionChars[5] = 14;
                QuestionChars[6] = -1;
                QuestionChars[7] = -1;
                QuestionChars[8] = -1;
                QuestionTotalNumOfChars = 6;
            }
            if (FirstNum < 10 && SecondNum < 10)
            {
                QuestionChars[0] = FirstNum_Units;
                QuestionChars[1] = 10;
                QuestionChars[2] = SecondNum_Units;
                QuestionChars[3] = 13;
                QuestionChars[4] = 14;
                QuestionChars[5] = -1;
                QuestionChars[6] = -1;
                QuestionChars[7] = -1;
                QuestionChars[8] = -1;
                QuestionTotalNumOfChars = 5;
            }
            Question_X = Screen_Width_Mid - ((QuestionTotalNumOfChars * 60) / 2) - 260;
            // Full alpha for the new question's buttons, answers and last glyph.
            Answers_Alpha = 255;
            #endregion


        }

        /// <summary>
        /// Fills slots 1 to 3 from the product in slot 0 and the current factors: slot 1 is the
        /// product plus a nonzero offset, slot 2 the first factor plus an offset times the second,
        /// slot 3 the first times the second plus an offset. The results may repeat each other or
        /// be zero or negative; SetUpQuestion rejects those and calls again with a larger Tweak.
        /// </summary>
        public void CreateRandomAnswers(ref int[] TempAnswers, int Tweak, Game1 Game)
        {
            int TempLocalMod = 0;
            // Zero offsets are redrawn so no candidate equals the product through its own offset;
            // the bounds run from -5 up to 5 + Tweak.
            while (TempLocalMod == 0)
            {
                TempLocalMod = Game.Rand.Next(-5, 6 + Tweak);
            }
            TempAnswers[1] = TempLocalMod + (TempAnswers[0]);

            TempLocalMod = 0;
            while (TempLocalMod == 0)
            {
                TempLocalMod = Game.Rand.Next(-2, 3 + Tweak);
            }
            // For 7 × 8 an offset of 1 gives 8 × 8 = 64, an entry from a neighbouring table.
            TempAnswers[2] = (FirstNum + TempLocalMod) * SecondNum;

            TempLocalMod = 0;
            while (TempLocalMod == 0)
            {
                TempLocalMod = Game.Rand.Next(-2, 3 + Tweak);
            }
            // For 7 × 8 an offset of -1 gives 7 × 7 = 49.
            TempAnswers[3] = FirstNum * (SecondNum + TempLocalMod);
        }

        /// <summary>
        /// Draws the current stage with positions recomputed each frame from Game's screen size.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, Game1 Game)
        {
            if (Visiblity == false)
            {
                return;
            }
            
            int Answer_X, Answer_Y;
            int Answers_Print_X, Answers_Print_Y;
            int Question_Print_Y;
            int TempC;
            Color Answer_Color = new Color();

            // The buttons share Answers_Alpha, so they fade out while the chosen answer moves.
            Color Button_Color = new Color(255, 255, 255, Answers_Alpha);

            Answer_X = Game.Screen_Width / 2 + 260; 
            Answer_Y = Game.Screen_Height / 2 - 70;

            // Buttons and candidates are drawn only while choosing or moving; later stages show
            // just the question line.
            if (QuestionMode == QuestionModes.WaitingForAnswer ||
                 QuestionMode == QuestionModes.PositioningAnswer)
            {
                // The buttons form a diamond 58 pixels around the cluster centre, A below, B
                // right, X left and Y above, on the same sides SetUpQuestion places each
                // candidate.
                ButtonA.Draw(spriteBatch, Game, Answer_X, Answer_Y + 58, Button_Color);
                ButtonB.Draw(spriteBatch, Game, Answer_X + 58, Answer_Y, Button_Color);
                ButtonX.Draw(spriteBatch, Game, Answer_X - 58, Answer_Y, Button_Color);
                ButtonY.Draw(spriteBatch, Game, Answer_X, Answer_Y - 58, Button_Color);

                //Draw the answers
                Answer_Color.R = 200;
                Answer_Color.G = 255;
                Answer_Color.B = 200;
                Answer_Color.A = 255;
                // The chosen candidate stays opaque while the others fade; each candidate has its
                // own tint.
                if (PlayerAnswer != 0)
                {
                    Answer_Color.A = (byte)Answers_Alpha;
                }
                // Digits are drawn 60 pixels apart from the stored start, skipping -1 places.
                for (TempC = 0; TempC < 3; TempC++)
                {
                    if (PrintAnswerA[TempC] != -1)
                    {
                        Answers_Print_X = (int)Print_AnswerA_Coords.X + (TempC * 60);
                        Answers_Print_Y = (int)Print_AnswerA_Coords.Y;

                        Numbers[PrintAnswerA[TempC]].Draw(spriteBatch, Game, Answers_Print_X, Answers_Print_Y, Answer_Color);
                    }
                }

                Answer_Color.R = 255;
                Answer_Color.G = 200;
                Answer_Color.B = 200;
                Answer_Color.A = 255;
                if (PlayerAnswer != 1)
                {
                    Answer_Color.A = (byte)Answers_Alpha;
                }
                for (TempC = 0; TempC < 3; TempC++)
                {
                    if (PrintAnswerB[TempC] != -1)
                    {
                        Answers_Print_X = (int)Print_AnswerB_Coords.X + (TempC * 60);
                        Answers_Print_Y = (int)Print_AnswerB_Coords.Y;

                        Numbers[PrintAnswerB[TempC]].Draw(spriteBatch, Game, Answers_Print_X, Answers_Print_Y, Answer_Color);
                    }
                }

                Answer_Color.R = 200;
                Answer_Color.G = 200;
                Answer_Color.B = 255;
                Answer_Color.A = 255;
                if (PlayerAnswer != 2)
                {
                    Answer_Color.A = (byte)Answers_Alpha;
                }
                for (TempC = 0; TempC < 3; TempC++)
                {
                    if (PrintAnswerX[TempC] != -1)
                    {
                        Answers_Print_X = (int)Print_AnswerX_Coords.X + (TempC * 60);
                        Answers_Print_Y = (int)Print_AnswerX_Coords.Y;

                        Numbers[PrintAnswerX[TempC]].Draw(spriteBatch, Game, Answers_Print_X, Answers_Print_Y, Answer_Color);
                    }
                }

                Answer_Color.R = 255;
                Answer_Color.G = 255;
                Answer_Color.B = 200;
                Answer_Color.A = 255;
                if (PlayerAnswer != 3)
                {
                    Answer_Color.A = (byte)Answers_Alpha;
                }
                for (TempC = 0; TempC < 3; TempC++)
                {
                    if (PrintAnswerY[TempC] != -1)
                    {
                        Answers_Print_X = (int)Print_AnswerY_Coords.X + (TempC * 60);
                        Answers_Print_Y = (int)Print_AnswerY_Coords.Y;

                        Numbers[PrintAnswerY[TempC]].Draw(spriteBatch, Game, Answers_Print_X, Answers_Print_Y, Answer_Color);
                    }
                }
            }
            //Draw the question. 
            Question_Print_Y = Game.Screen_Height / 2 - 70;

            // White, changed to a red tint while the corrected line is shown below.
            Color Draw_Color = new Color(255, 255, 255, 255);

            if (QuestionMode == QuestionModes.Showing_Correct_Answer)
            {
                Draw_Color.B = 100;
                Draw_Color.G = 100;
            }

            // Drawn right to left, and only the last slot takes Answers_Alpha: the overwritten
            // glyph fades while the answer arrives, and once ShowingAnswer resets the alpha to 255
            // the appended last digit is opaque.
            for (TempC = QuestionTotalNumOfChars - 1; TempC > -1; TempC--)
            {
                if (TempC == QuestionTotalNumOfChars - 1)
                {
                    Draw_Color.A = (byte)Answers_Alpha;
                }
                else
                {
                    Draw_Color.A = 255;
                }

                Numbers[QuestionChars[TempC]].Draw(spriteBatch, Game, (int)(Question_X + (TempC * 60) + 0.5f), Question_Print_Y, Draw_Color);
            }
            // The cross and the tick are placed over the last slot; the cross sits 10 pixels
            // lower.
            if (QuestionMode == QuestionModes.Answer_Wrong || QuestionMode == QuestionModes.Showing_Correct_Answer)
            {
                Cross.Draw(spriteBatch, Game, (int)(Question_X + ((QuestionTotalNumOfChars - 1) * 60) + 0.5f), Question_Print_Y + 10, Color.White);
            }
            if (QuestionMode == QuestionModes.Answer_Correct)
            {
                TickMark.Draw(spriteBatch, Game, (int)(Question_X + ((QuestionTotalNumOfChars - 1) * 60) + 0.5f), Question_Print_Y, Color.White);
            }
            if (QuestionMode == QuestionModes.Showing_Correct_Answer)
            {
                // The corrected line is drawn 130 pixels below at the question's X, so its factor
                // and glyph slots line up with the question's.
                for (TempC = CorrectQuestionTotalNumOfChars - 1; TempC > -1; TempC--)
                {
                    Numbers[QuestionCharsCorrectAnswer[TempC]].Draw(spriteBatch, Game, (int)(Question_X + (TempC * 60) + 0.5f), Question_Print_Y + 130, Color.White);
                }
            }


            // The notice is drawn four times in black, offset by 2 pixels in each direction, and
            // once in white on top to give an outline.
            if (Game.IsDemoMode && DemoModeTimer > 0)
            {
                spriteBatch.DrawString(Game.FontSmall, "Trial mode is limited to\nthe 5 times tables.\nThe full game has all 12.", 
                    new Vector2(148, 350), Color.Black);

                spriteBatch.DrawString(Game.FontSmall, "Trial mode is limited to\nthe 5 times tables.\nThe full game has all 12.",
                    new Vector2(152, 350), Color.Black);

                spriteBatch.DrawString(Game.FontSmall, "Trial mode is limited to\nthe 5 times tables.\nThe full game has all 12.",
                    new Vector2(150, 348), Color.Black);

                spriteBatch.DrawString(Game.FontSmall, "Trial mode is limited to\nthe 5 times tables.\nThe full game has all 12.",
                    new Vector2(150, 352), Color.Black);

                spriteBatch.DrawString(Game.FontSmall, "Trial mode is limited to\nthe 5 times tables.\nThe full game has all 12.",
                    new Vector2(150, 350), Color.White);
            }
            
        }
        #endregion

        /// <summary>
        /// Cuts every sprite from one texture and allocates the fixed-size arrays; Visiblity starts
        /// false so Draw shows nothing before SetUpQuestion.
        /// </summary>
        public TheQuestion(Texture2D inTexture)
        {
            Numbers = new BaseSprite[15];
            Answers = new int[4];
            PrintAnswerA = new int[3];
            PrintAnswerB = new int[3];
            PrintAnswerX = new int[3];
            PrintAnswerY = new int[3];
            PrintCorrectAnswer = new int[3];

            // Glyphs 0 to 6 come from the top row of 70 × 75 cells and 7 to 13 from the row below,
            // so glyph n is at x = (n mod 7) * 70; glyph 14 is the first cell of the third row.
            for (int TempC = 0; TempC < 7; TempC++)
            {
                Numbers[TempC] = new BaseSprite(inTexture, new Rectangle(TempC * 70, 0, 70, 75), 100, 100, 37, 37, 0, 1, false);
                Numbers[TempC + 7] = new BaseSprite(inTexture, new Rectangle(TempC * 70, 75, 70, 75), 100, 100, 37, 37, 0, 1, false);
            }

            Numbers[14] = new BaseSprite(inTexture, new Rectangle(0, 150, 70, 75), 100, 100, 37, 37, 0, 1, false);

            // The button sprites share the third row, with Y, X, A and B at x = 70, 140, 210 and
            // 280.
            ButtonA = new BaseSprite(inTexture, new Rectangle(210, 150, 70, 75), 100, 100, 37, 37, 0, 1, false);
            ButtonB = new BaseSprite(inTexture, new Rectangle(280, 150, 70, 75), 100, 100, 37, 37, 0, 1, false);
            ButtonX = new BaseSprite(inTexture, new Rectangle(140, 150, 70, 75), 100, 100, 37, 37, 0, 1, false);
            ButtonY = new BaseSprite(inTexture, new Rectangle(70, 150, 70, 75), 100, 100, 37, 37, 0, 1, false);

            // The tick and the cross use larger regions of the same texture.
            TickMark = new BaseSprite(inTexture, new Rectangle(44, 272, 196, 204), 890, 360, 10, 80, 0, 1, false);
            Cross = new BaseSprite(inTexture, new Rectangle(266, 282, 230, 220), 800, 338, 115, 110, 0, 1, false);

            Visiblity = false;
        }
    }
}
