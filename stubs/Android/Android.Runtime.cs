// Stand-in for the Android host (no Android workload here): the Android.Runtime, Android.OS and
// Android.Util members that the app calls. Android.Util is only named by a using.
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        // The host moves the resource ids of library assemblies onto the app's; here the app's
        // Resource.Designer.cs is all there is, so there is nothing to move.
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Util
{
}
