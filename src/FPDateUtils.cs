/*
 * Converts between second-based timestamps held as strings and DateTime values, and formats given
 * or current times for Lua callers. Conversions measure from the Unix epoch converted to the local
 * time zone, so timestamps and results are local rather than UTC.
 */
using System;
using System.Collections.Generic;
using SLua;
using LuaInterface;

/// <summary>
/// 时间处理
/// </summary>
[CustomLuaClass]
public static class FPDateUtils
{
    /// <summary>
    /// 把时间换成用制定的字符格式表示
    /// </summary>
    /// <param name="format">自定义格式</param>
    /// <param name="timeLong">时间</param>
    /// <returns></returns>
    public static string getMyDate(string format, string timeLong)
    {
        // Parses the timestamp with getTime and formats it with the invariant culture, so names
        // and separators do not vary with the device language.
        return getTime(timeLong).ToString(format, System.Globalization.DateTimeFormatInfo.InvariantInfo);
    }
	
	public static string getMyDate(string format, DateTime time)
	{
		return time.ToString(format,
		                     System.Globalization.DateTimeFormatInfo.InvariantInfo);
	}
	
    /// <summary>
    /// 把DateTime类型转换成时间戳
    /// </summary>
    /// <param name="dt"></param>
    /// <returns></returns>
    public static string getTimeStamp(DateTime dt)
    {
        DateTime startDate = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));//定义一个时间对象，并固定时间为1970年1月1日 当前时区
        TimeSpan ts = dt.Subtract(startDate);//获取参数时间对象与固定时间对象的时间差(tick)
        string timeStamp = ts.Ticks.ToString();
        // Dropping the last seven digits divides the tick count by 10,000,000, truncating to whole
        // seconds: 1234567890000000 ticks becomes "123456789".
        timeStamp = timeStamp.Substring(0, timeStamp.Length - 7);
        return timeStamp;
    }

    /// <summary>
    /// 把时间字符串转换为DateTime格式
    /// </summary>
    /// <param name="strtime"></param>
    /// <returns></returns>
    public static System.DateTime getTime(string strtime)
    {
        string time = strtime;
        DateTime startDate = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        // Appending seven zeros turns seconds into ticks without arithmetic. For example "60"
        // becomes 600000000 ticks, one minute after the epoch. Input that is not digits makes
        // long.Parse throw.
        long lTime = long.Parse(time + "0000000");
        var toNow = new System.TimeSpan(lTime);
        DateTime dt = startDate.Add(toNow);
        return dt;
    }

    public static string getTime1(string _time)
    {
        string time = _time;
        DateTime startDate = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        long lTime = long.Parse(time + "0000000");
        var toNow = new System.TimeSpan(lTime);
        DateTime dt = startDate.Add(toNow);
        // The default ToString follows the current culture. Splitting on '/' expects a
        // month/day/year shape followed by the time.
        string _txt = dt.ToString();
        string[] parts = _txt.Split(new char[]{
            '/'
        });

        // A culture without '/' in its dates gives a single part, and that text is returned
        // unchanged.
        if (parts.Length <= 1)
        {

            return _txt;
        }
        // Reorders to year-month-day. The first four characters of the third part are the year,
        // and the rest of that part, the time with its leading space, is appended after a further
        // space.
        string ti = parts [2].ToString().Substring(0, 4) + "-" + parts [0] + "-" + parts [1] + " " + parts [2].ToString().Remove(0, 4);
        return ti;

    }

	public static string getNowTime(string type)
	{
		// type is a DateTime format string, applied with the current culture.
		return DateTime.Now.ToString(type);
	}

	public static int getMonthDays(int year,int month)
	{
		return DateTime.DaysInMonth(year,month);
	}

	public static string getNowStamp()
	{
		return getTimeStamp(DateTime.Now);
	}

    /// <summary>
    /// Builds a table on Lua.main with a numeric field for each local date and time component, for
    /// scripts that need the parts separately.
    /// </summary>
    public static LuaTable getNowTimeList() {
        LuaTable timeTable = new LuaTable(Lua.main);
        timeTable["year"] = DateTime.Now.Year;
        timeTable["month"] = DateTime.Now.Month;
        timeTable["day"] = DateTime.Now.Day;
        timeTable["hour"] = DateTime.Now.Hour;
        timeTable["minute"] = DateTime.Now.Minute;
        timeTable["second"] = DateTime.Now.Second;
        return timeTable;
    }
}
