// Stand-in for Unity's Standard Assets (not on NuGet): the touch pad of cross-platform input, and
// AutoMoveAndRotate with the static switch that the police car clears.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class TouchPad : MonoBehaviour { }
}

namespace UnityStandardAssets.Utility
{
    public class AutoMoveAndRotate : MonoBehaviour
    {
        public static bool Stopit;
    }
}
