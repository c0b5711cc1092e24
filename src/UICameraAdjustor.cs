/*
 * On Awake, widens the camera's orthographic size when the screen is narrower than 1280×720.
 */
using UnityEngine;

using UnityEngine.UI;

public class UICameraAdjustor : MonoBehaviour
{
    private float device_width;
    private float device_height;

    private float standard_width = 1280;
    private float standard_height = 720;

    void Awake()
    {
        device_width = Screen.width;
        device_height = Screen.height;

        SetCameraSize();
    }

    private void SetCameraSize()
    {
        float size = 0;

        float standard = standard_width / standard_height;
        float device = device_width / device_height;

        if (device < standard)
        {
            // For example, the standard ratio is 1280/720 ≈ 1.78. A 4:3 screen (1.33) gives a size
            // of about 1.33. Screens at or wider than 16:9 keep the camera's existing size.
            size = standard / device;

            GetComponent<Camera>().orthographicSize = size;
        }
    }
}
