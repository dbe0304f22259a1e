/*
 * Steps of a player's turn, covering questions and answers, moving on and off squares, dice rolls
 * and special moves.
 */
namespace BugRace
{
    public enum PlayerModeList
    {   //player mode
        StartQuestion,
        MovingOntoSquare,
        Waving,
        AskQuestion,
        WaitingForAnswer,
        CorrectAnswer_MoveOn,
        RollDice,
        CheckAnswer,
        MovingOffSquare,
        WrongAnswer,
        WrongAnswer_ShowCorrectAnswer,
        CorrectAnswer,

        /// <summary>
        /// GetAntReady follows the twelve answer-related values, so it takes the number twelve.
        /// </summary>
        GetAntReady,
        MovingOffSquareWrongAnswer,
        FallingInHole,
        BonusGo,
        MissAGo,
        FallingAcorn,
        WaspJump,
        WormFall,
        WormFall2,
    }
}
