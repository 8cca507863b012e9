using System;
using System.IO;

/// <summary>
/// A time in the week as the templates hold it: weekday 1 (Monday) to 7 (Sunday), or -1 or 0 for
/// a time that repeats every day.
/// </summary>
public class WEEKDAY_TIME
{
    public int weekday;
    public int hour;
    public int minute;
    public int second;

    public void load_data(BinaryReader br)
    {
        weekday = br.ReadInt32();
        hour = br.ReadInt32();
        minute = br.ReadInt32();
        second = br.ReadInt32();
    }

    public bool IsValid()
    {
        return weekday >= -1 && weekday <= 7 && hour >= 0 && hour < 24 && minute >= 0 && minute < 60 && second >= 0 && second < 60;
    }

    /// <summary>
    /// True when now is at or past this time in the current week (in the current day for a daily
    /// time).
    /// </summary>
    public bool TimeIsOver(DateTime now)
    {
        int secondsOfDay = hour * 3600 + minute * 60 + second;
        int nowSecondsOfDay = now.Hour * 3600 + now.Minute * 60 + now.Second;
        if (weekday <= 0)
        {
            return nowSecondsOfDay >= secondsOfDay;
        }
        int nowWeekday = now.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)now.DayOfWeek;
        return nowWeekday * 86400 + nowSecondsOfDay >= weekday * 86400 + secondsOfDay;
    }
}
