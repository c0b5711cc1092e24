/*
 * Converts coordinates from a base resolution, 1024 by 768 unless set otherwise, to the current
 * screen by ratio.
 */
using UnityEngine;

public class ScreenTools : MonoBehaviour
{
    private static int _baseWidth = 1024;
    private static int _baseHeight = 768;

    public static void setBaseWidth(int width)
    {
        _baseWidth = width;
    }

    public static void seBaseHeight(int height)
    {
        _baseHeight = height;
    }


    public static float getLocalX(float x)
    {
        // With the 1024 base width on a 2048-pixel-wide screen, x 100 gives 200.
        return x / _baseWidth * Screen.width;
    }

    public static float getLocalY(float y)
    {
        return y / _baseHeight * Screen.height;
    }
}
