/*
 * Turns a count of seconds into an hh:mm:ss string, reusing one shared StringBuilder that is
 * cleared at the start of each call.
 */
using UnityEngine;
using System.Text;

/// <summary>
/// 倒计时，传入秒数
/// </summary>
public static class QwCountdown
{
    // 计算秒数
    private static int seconds = 0;

    // 计算分钟
    private static int minutes = 0;

    // 计算小时
    private static int hours = 0;

    private static StringBuilder _strTime = new StringBuilder();
    public static string TimeCountdown(float time)
    {
        _strTime.Length = 0;
        // Zero or negative input gives "00:00:00".
        if (time <= 0)
        {
            _strTime.Append("00:00:00");
        }
        else
        {
            // Fractions are cut off. Tracing 3725.9: seconds 3725, minutes 62, hours 1, then
            // minutes 2 and seconds 5, giving "01:02:05".
            seconds = (int)time;
            minutes = seconds / 60;
            hours = minutes / 60;

            minutes = minutes % 60;
            seconds = seconds % 60;

            // D2 sets a minimum of two digits, so 100 hours or more prints wider, e.g.
            // "100:00:00".
            _strTime.AppendFormat("{0:D2}:{1:D2}:{2:D2}", hours, minutes, seconds);
        }
        return _strTime.ToString();
    }
}
