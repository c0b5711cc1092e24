// Stand-in for the camera-shake utility: nothing is drawn here, so a shake moves no camera.
using UnityEngine;

namespace ThinksquirrelSoftware.Utilities
{
    public class CameraShake : MonoBehaviour
    {
        public static void Shake()
        {
        }
    }
}
