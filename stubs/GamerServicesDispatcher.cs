// Stand-in for XNA's GamerServices dispatcher (the Xbox LIVE sign-in service is not rebuilt):
// it only keeps the window handle and whether the service was started.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class GamerServicesDispatcher
    {
        public static IntPtr WindowHandle { get; set; }

        public static bool IsInitialized { get; internal set; }
    }
}
