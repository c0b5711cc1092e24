/*
 * Four static text-feedback entry points; each body is empty, so calls return without effect.
 */
using UnityEngine;

public static class SVHUDManager
{
    public static void showBlockText(string text)
    {

    }

    public static void showSucessedText(string text)
    {

    }

    public static void showFailText(string text)
    {

    }

    public static void dismiss()
    {

    }
}
