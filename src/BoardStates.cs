namespace BugRace
{
    public enum BoardStates
    {
        Moveing, //moving across
        Stopped, //stopped in place
        FollowAnt, //following ant
        /// <summary>
        /// Moveing is first, so it is the default value.
        /// </summary>
        GamePad,
    }
}
