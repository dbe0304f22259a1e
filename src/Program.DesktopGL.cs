namespace BugRace
{
#if !(WINDOWS || XBOX)
    /// <summary>
    /// The main class.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            // The using block disposes the game and its graphics device once Run returns.
            using (Game1 game = new Game1())
            {
                // Run blocks, driving the Update and Draw loop until Exit is called.
                game.Run();
            }
        }
    }
#endif
}
