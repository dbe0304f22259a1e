// Stand-in for Microsoft.Xna.Framework.GamerServices, the console store's sign-in and trial service,
// which MonoGame does not have. It holds only the members the game calls. The store is not
// rebuilt: Guide.IsTrialMode answers trial (unpaid), and only a test's own call may set it.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class GamerServicesDispatcher
    {
        public static IntPtr WindowHandle { get; set; }

        public static void Initialize(IServiceProvider serviceProvider)
        {
        }

        public static void Update()
        {
        }
    }

    public static class Guide
    {
        // Unpaid until a test says otherwise.
        public static bool IsTrialMode { get; set; } = true;
    }
}
