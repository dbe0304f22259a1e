/*
 * Enumerates ant states; MadeIt is declared first, so it holds the default value zero.
 */
namespace BugRace
{
    public enum AntModeList
    {
        MadeIt,
        Idle,
        Wave_Start,
        Wave_End,
        StartQuestion,
        WaitingForAnswer,
        MovingToSquare,
        MovingToPoint,
        SpinWheel,
        KnockedOut,
    }
}
