/*
 * Spinner display states, with Hidden as the default zero value.
 */
namespace BugRace
{
    public enum SpinnerModes
    {
        Hidden,
        Started,
        Rolling,
        Stopped,
        FlyingNumber,
    };
}
