namespace BugRace
{
    public enum BoardStates
    {
        /// <summary>
        /// Moveing is first, so it is the default value.
        /// </summary>
        Moveing, //moving across
        Stopped, //stopped in place
        FollowAnt, //following ant
        GamePad,
    }
}
