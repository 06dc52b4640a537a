// Stand-in for the sample assets' cross-platform input: it keeps only the names of the registered virtual axes.
using System.Collections.Generic;

namespace UnitySampleAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static readonly HashSet<string> VirtualAxes = new();

        public static void UnRegisterVirtualAxis(string name)
        {
            VirtualAxes.Remove(name);
        }
    }
}
