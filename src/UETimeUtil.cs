/*
 * Provides helpers for Unix-second timestamps and server time: converting between int seconds and
 * DateTime, reading parts of the server's local clock, testing whether two timestamps fall in the
 * same day, week or month, and checking OPEN_TIME schedules. Server time comes from
 * UEGlobal.GetGame(). Without a game, the getters fall back to DateTime.MinValue, 0 or false. The
 * startFrom5 flags shift the day boundary by ONE_DAY_START_TIME hours, so times before that hour
 * count toward the previous day.
 */
using System;
using UnityEngine;

public class UETimeUtil
{
    public UETimeUtil()
    {
    }

    /// <summary>
    /// Gives milliseconds since _startTime, the local clock reading taken when the static fields
    /// were initialised, truncated to uint.
    /// </summary>
    static public uint GetMilliSecond()
    {
        return (uint)(DateTime.Now - _startTime).TotalMilliseconds;
    }

    /// <summary>
    /// Gives the current Unix time in whole seconds, truncated to int.
    /// </summary>
    public static int GetTime()
    {
        DateTime dtStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        TimeSpan toNow = DateTime.UtcNow.Subtract(dtStart);
        return (int)toNow.TotalSeconds;
    }

    /// <summary>
    /// Passes server local time through GetTime(DateTime), giving seconds counted on the server's
    /// wall clock from its own 1970-01-01 midnight, as a decimal string.
    /// </summary>
    public static string GetServerTimeStr()
    {
        return GetTime(GetServDateTime()).ToString();
    }

    /// <summary>
    /// The epoch takes dt's Kind, but DateTime subtraction ignores Kind. The result is therefore
    /// dt's wall-clock value minus 1970-01-01 00:00, and only a Utc dt gives true Unix time.
    /// </summary>
    public static int GetTime(DateTime dt)
    {
        DateTime dtStart = new DateTime(1970, 1, 1, 0, 0, 0, dt.Kind);
        TimeSpan toNow = dt.Subtract(dtStart);
        return (int)toNow.TotalSeconds;
    }
    /// <summary>
    /// Turns seconds since the epoch into a DateTime at 10,000,000 ticks per second. Utc gives the
    /// UTC moment. Local first converts the UTC epoch to the local zone and then adds the seconds.
    /// Unspecified adds the seconds to an epoch with no zone.
    /// </summary>
    public static DateTime MakeTime(int time, DateTimeKind kind = DateTimeKind.Unspecified)
    {
        DateTime dt;
        if (kind == DateTimeKind.Utc)
        {
            dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        }
        else if (kind == DateTimeKind.Local)
        {
            dt = System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc));
        }
        else
        {
            dt = new DateTime(1970, 1, 1, 0, 0, 0);
        }
        TimeSpan toNow = new TimeSpan((long)(time * (long)1e7));
        return dt + toNow;
    }

    /// <summary>
    /// Builds the UTC time of the timestamp, then subtracts TimeZonebias minutes; a bias of -480
    /// moves it forward eight hours. Without a game, the plain UTC time is returned.
    /// </summary>
    public static DateTime UtcToServerTime(int time)
    {
        DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        TimeSpan toNow = new TimeSpan((long)(time * (long)1e7));
        dt += toNow;
        if (UEGlobal.GetGame() != null)
        {
            dt = dt.AddMinutes(-UEGlobal.GetGame().TimeZonebias);
        }
        return dt;
    }

    /// <summary>
    /// This is the hour at which a startFrom5 day begins. Every startFrom5 path reads this shared,
    /// writable field.
    /// </summary>
    public static int ONE_DAY_START_TIME = 5;

    public static int GetTodayPassSeconds(bool startFrom5 = false)
    {
        if(UEGlobal.GetGame() != null)
        {
            DateTime dataTime = UEGlobal.GetGame().GetServLocalTime();
            return GetTotalSecondsInDay(dataTime, startFrom5);
        }

        return 0;
    }

    /// <summary>
    /// dataTime比如14:51:00  然后返回seconds:53460
    /// </summary>
    /// <param name="dataTime"></param>
    /// <returns></returns>
    public static int GetTotalSecondsInDay(DateTime dataTime, bool startFrom5 = false)
    {
        // With startFrom5 the hour is counted from ONE_DAY_START_TIME and wraps through 24. So
        // 14:51:00 gives 9*3600 + 51*60 = 35460, and 03:00:00 gives (3 - 5 + 24) % 24 = 22 hours,
        // which is 79200.
        int hour = startFrom5 ? (dataTime.Hour - ONE_DAY_START_TIME + 24) % 24 : dataTime.Hour;
        return hour * 60 * 60 + dataTime.Minute * 60 + dataTime.Second;
    }

    /// <summary>
    /// 获取一天的秒数
    /// </summary>
    /// <returns></returns>
    public static int GetOneDayTotalSeconds()
    {
        return 24 * 60 * 60;
    }

    /// <summary>
    /// 服务器时间当月有多少天
    /// </summary>
    /// <returns></returns>
    public static int GetServDaysInMonth(bool startFrom5 = false)
    {
        return DateTime.DaysInMonth(GetServYear(startFrom5), GetServMonth(startFrom5));
    }


    /// <summary>
    /// 服务器时间当月第一天
    /// </summary>
    /// <returns></returns>
    public static DateTime GetServFirstDayInMonth(bool startFrom5 = false)
    {
        return new DateTime(GetServYear(startFrom5), GetServMonth(startFrom5), 1);
    }

    public static int GetServDay(bool startFrom5 = false)
    {
        return GetServLocalTime(startFrom5).Day;
    }

    public static DateTime GetServDateTime()
    {
        if (UEGlobal.GetGame() != null)
        {
            return UEGlobal.GetGame().GetServLocalTime();
        }

        return DateTime.MinValue;
    }
    public static int GetServMonth(bool startFrom5 = false)
    {
        return GetServLocalTime(startFrom5).Month;
    }

    public static int GetServYear(bool startFrom5 = false)
    {
        return GetServLocalTime(startFrom5).Year;
    }

    /// <summary>
    /// Returns 1 for Monday through 7 for Sunday.
    /// </summary>
    public static int GetServWeekDay(bool startFrom5 = false)
    {
        if (GetServLocalTime(startFrom5).DayOfWeek == DayOfWeek.Sunday)
            return 7;
        else
            return (int)GetServLocalTime(startFrom5).DayOfWeek;
    }

    public static int GetServHour(bool startFrom5 = false)
    {
        return GetServLocalTime(startFrom5).Hour;
    }

    public static int GetServMinute(bool startFrom5 = false)
    {
        return GetServLocalTime(startFrom5).Minute;
    }

    public static int GetServSecond(bool startFrom5 = false)
    {
        return GetServLocalTime(startFrom5).Second;
    }

    /// <summary>
    /// 获取一个星期中时间经过的秒数
    /// </summary>
    /// <param name="weekDayTime"></param>
    /// <returns></returns>
    public static int GetWeekdayTotalSeconds(WEEKDAY_TIME weekDayTime)
    {
        return weekDayTime.hour * 60 * 60 + weekDayTime.minute * 60 + weekDayTime.second;
    }


    // weekDayTime - date
    public static int GetWeekdayIntervalSeconds(WEEKDAY_TIME weekDayTime, DateTime date)
    {
        int weekday = (int)(date.DayOfWeek);
        if (weekday == 0)
        {
            weekday = 7;
        }
        int interval = 0;
        if (weekDayTime.weekday > 0)
        {
            interval += (weekDayTime.weekday - weekday) * 3600 * 24;
        }
        interval += (weekDayTime.hour - date.Hour) * 3600;
        interval += (weekDayTime.minute - date.Minute) * 60;
        interval += weekDayTime.second - date.Second;

        return interval;
    }



    #region 时间的定义
    /// <summary>
    /// The shift applies only once a game is found, so DateTime.MinValue is returned unshifted;
    /// subtracting hours from it would throw.
    /// </summary>
    public static DateTime GetServLocalTime(bool startFrom5 = false)
    {
        DateTime localTime = DateTime.MinValue;

        if (UEGlobal.GetGame() != null)
        {
            DateTime servLocalTime = UEGlobal.GetGame().GetServLocalTime();
            if (startFrom5)
            {
                localTime = servLocalTime.AddHours(-ONE_DAY_START_TIME);
            }
            else
            {
                localTime = servLocalTime;
            }
        }

        return localTime;
    }

    /// <summary>
    /// Two timestamps share a day when they map to the same day start. With startFrom5 that start
    /// is 05:00 local time.
    /// </summary>
    public static bool InSameDay(int timeStamp1, int timeStamp2, bool startFrom5 = false)
    {
        int begin = 0;
        if (startFrom5)
        {
            begin = ONE_DAY_START_TIME * 3600;
        }

        DateTime time1 = GetDayStartTime(timeStamp1, begin);

        DateTime time2 = GetDayStartTime(timeStamp2, begin);

        return time1.Equals(time2);
    }

    public static bool IsSameDayWithNow(int timeStamp, bool startFrom5 = false)
    {
        if (UEGlobal.GetGame() != null)
        {
            int nowGmtTimeStamp = UEGlobal.GetGame().GetServGMTTime();
            return InSameDay(timeStamp, nowGmtTimeStamp, startFrom5);
        }

        return false;
    }

    /// <summary>
    /// Finds the local day start for the timestamp, stepping back a day first for times before
    /// day_begin_time. Example with 18000 (05:00): 03:00 on the 10th gives the 9th at 05:00, and
    /// 06:00 on the 10th gives the 10th at 05:00.
    /// </summary>
    public static DateTime GetDayStartTime(int timestamp, int day_begin_time)
    {
        DateTime time = UETimeUtil.MakeTime(timestamp, DateTimeKind.Local);

        //当日的seconds
        int todayPassSeconds = time.Hour * 3600 + time.Minute * 60 + time.Second;

        if (todayPassSeconds < day_begin_time)
        {
            //这个凌晨五点，还得往昨天算起
            time = time.AddDays(-1);
        }

        time = time.AddSeconds(-todayPassSeconds);
        time = time.AddSeconds(day_begin_time);

        return time;
    }

    public static bool InSameWeek(int timeStamp1, int timeStamp2, bool startFrom5 = false)
    {
        // DayOfWeek counts from Sunday, so an offset of one day puts the week start at Monday
        // 00:00, or Monday 05:00 with startFrom5.
        int begin = 24 * 3600;
        if (startFrom5)
        {
            begin += ONE_DAY_START_TIME * 3600;
        }

        DateTime time1 = GetWeekStartTime(timeStamp1, begin);
        DateTime time2 = GetWeekStartTime(timeStamp2, begin);

        return time1.Equals(time2);
    }

    /// <summary>
    /// The offset is measured from Sunday 00:00 of the current week, and anything before
    /// week_begin_time belongs to the previous week. Example with 86400: Sunday 12:00 has offset
    /// 43200. It steps back seven days, drops 43200 to reach the prior Sunday 00:00 and adds a day,
    /// landing on the previous Monday 00:00.
    /// </summary>
    public static DateTime GetWeekStartTime(int timestamp, int week_begin_time)
    {
        DateTime time = UETimeUtil.MakeTime(timestamp, DateTimeKind.Local);

        //weekDay+当日的seconds
        int todayPassSeconds = ((int)time.DayOfWeek) * 3600 * 24 + time.Hour * 3600 + time.Minute * 60 + time.Second;


        if (todayPassSeconds < week_begin_time)
        {
            //这个凌晨五点，还得往上周算起
            time = time.AddDays(-7);
        }

        time = time.AddSeconds(-todayPassSeconds);
        time = time.AddSeconds(week_begin_time);

        return time;
    }
    public static bool InSameMonth(int timeStamp1, int timeStamp2, bool startFrom5 = false)
    {
        int begin = 0;
        if (startFrom5)
        {
            begin += ONE_DAY_START_TIME * 3600;
        }

        DateTime time1 = GetMonthStartTime(timeStamp1, begin);
        DateTime time2 = GetMonthStartTime(timeStamp2, begin);

        return time1.Equals(time2);
    }

    /// <summary>
    /// The offset is measured from the 1st at 00:00. Example with 18000: the 1st at 03:00 moves
    /// back a month, loses three hours and gains five, giving the previous month's 1st at 05:00.
    /// </summary>
    public static DateTime GetMonthStartTime(int timestamp, int month_begin_time)
    {
        DateTime time = UETimeUtil.MakeTime(timestamp, DateTimeKind.Local);

        //day+当日的seconds
        int todayPassSeconds = (time.Day - 1) * 3600 * 24 + time.Hour * 3600 + time.Minute * 60 + time.Second;

        if (todayPassSeconds < month_begin_time)
        {
            //这个凌晨五点，还得往上月算起
            time = time.AddMonths(-1);
        }

        time = time.AddSeconds(-todayPassSeconds);
        time = time.AddSeconds(month_begin_time);

        return time;
    }

    #endregion
    /// <summary>
    /// 判断是否开放
    /// </summary>
    /// <param name="curDateTime"></param>
    /// <param name="OpenTimes"></param>
    /// <param name="waitTime">距离下次开放的等待时间（秒）</param>
    /// <returns></returns>
    public static bool InOpenTime(DateTime curDateTime, OPEN_TIME[] OpenTimes, ref int waitTime)
    {
        if (OpenTimes == null) return false;

        bool notConfiged = true;

        // True on the last day of the month; the value is passed on to BeforePerMonth.
        bool isEndMonth = curDateTime.AddDays(1).Month != curDateTime.Month;

        waitTime = 0;
        for (int i = 0; i < OpenTimes.Length; ++i)
        {
            OPEN_TIME time = OpenTimes[i];
            if (time == null || time.open_time_type == 0) { continue; }
            notConfiged = false;

            int curWait = 0;
            bool inOpen = false;
            switch ((OPEN_TIME.OPEN_TIME_TYPE)time.open_time_type)
            {
                case OPEN_TIME.OPEN_TIME_TYPE.TIME_DATE:
                    {
                        bool beforeStart = time.start.Before(curDateTime);
                        bool beforeEnd = time.end.Before(curDateTime);
                        inOpen = beforeStart && !beforeEnd;
                        if (!inOpen)
                        {
                            DateTime starTime = new DateTime(time.start.year, time.start.month, time.start.day, time.start.hour, time.start.min, 0);
                            //开始时间未到
                            if (!beforeStart)
                            {
                                // This is the number of seconds until the start moment. Once the
                                // end has passed, the wait stays 0.
                                curWait = (int)(new TimeSpan(starTime.Ticks - curDateTime.Ticks).TotalSeconds);
                            }
                            //开始时间已过
                            else if (beforeEnd)
                            {
                                curWait = 0;
                            }
                        }
                    }
                    break;
                case OPEN_TIME.OPEN_TIME_TYPE.TIME_DAY:
                    {
                        // An end earlier in the day than the start means the window crosses
                        // midnight, for example 22:00 to 02:00. Being after the start or before
                        // the end then counts as open.
                        if ((time.end.hour < time.start.hour) || (time.end.hour == time.start.hour && time.end.min < time.start.min))
                        {
                            inOpen = time.start.BeforePerDay(curDateTime) || time.end.AfterPerDay(curDateTime);
                            if (!inOpen)
                            {
                                curWait = (time.start.hour - curDateTime.Hour) * 3600 + (time.start.min - curDateTime.Minute) * 60 - curDateTime.Second;
                            }
                        }
                        else
                        {
                            bool beforeStart = time.start.BeforePerDay(curDateTime);
                            bool beforeEnd = time.end.BeforePerDay(curDateTime);
                            inOpen = beforeStart && !beforeEnd;
                            if (!inOpen)
                            {
                                if (!beforeStart)
                                {
                                    curWait = (time.start.hour - curDateTime.Hour) * 3600 + (time.start.min - curDateTime.Minute) * 60 - curDateTime.Second;
                                }
                                else if (beforeEnd)
                                {
                                    // After today's window ends, the wait targets tomorrow's
                                    // start. Example: a window starting at 20:00, checked at
                                    // 21:30:00, gives 86400 - 3600 - 1800 = 81000.
                                    curWait = 24 * 3600 + (time.start.hour - curDateTime.Hour) * 3600 + (time.start.min - curDateTime.Minute) * 60 - curDateTime.Second;
                                }
                            }
                        }
                    }
                    break;
                case OPEN_TIME.OPEN_TIME_TYPE.TIME_MONTH:
                    {
                        bool beforeStart = time.start.BeforePerMonth(curDateTime, isEndMonth);
                        bool beforeEnd = time.end.BeforePerMonth(curDateTime, isEndMonth);
                        inOpen = beforeStart && !beforeEnd;
                        if (!inOpen)
                        {
                            if (!beforeStart)
                            {
                                curWait = (time.start.day - curDateTime.Day) * 3600 * 24 + (time.start.hour - curDateTime.Hour) * 3600 + (time.start.min - curDateTime.Minute) * 60 - curDateTime.Second;
                            }
                            else if (beforeEnd)
                            {
                                // After this month's window ends, the wait adds the current
                                // month's length to reach the start day in the next month.
                                int dayCount = DateTime.DaysInMonth(curDateTime.Year, curDateTime.Month);
                                curWait = (dayCount + time.start.day - curDateTime.Day) * 3600 * 24 + (time.start.hour - curDateTime.Hour) * 3600 + (time.start.min - curDateTime.Minute) * 60 - curDateTime.Second;
                            }
                        }
                    }
                    break;
                case OPEN_TIME.OPEN_TIME_TYPE.TIME_WEEK:
                    {
                        bool beforeStart = time.start.BeforePerWeek(curDateTime);
                        bool beforeEnd = time.end.BeforePerWeek(curDateTime);
                        inOpen = beforeStart && !beforeEnd;
                        if (!inOpen)
                        {
                            if (!beforeStart)
                            {
                                // week_map converts DayOfWeek into the numbering used by wday
                                // before the day difference is taken. Once the end has passed,
                                // seven days are added instead.
                                curWait = (int)((time.start.wday - OPEN_TIME.week_map[(int)curDateTime.DayOfWeek]) * 3600 * 24) + (time.start.hour - curDateTime.Hour) * 3600 + (time.start.min - curDateTime.Minute) * 60 - curDateTime.Second;
                            }
                            else if (beforeEnd)
                            {
                                curWait = (int)((7 + time.start.wday - OPEN_TIME.week_map[(int)curDateTime.DayOfWeek]) * 3600 * 24) + (time.start.hour - curDateTime.Hour) * 3600 + (time.start.min - curDateTime.Minute) * 60 - curDateTime.Second;
                            }
                        }
                    }
                    break;
                default:
                    break;
            }

            if (inOpen)
            {
                return true;
            }
            else
            {
                // Keeps the smallest wait across entries. Only positive waits are stored.
                if (waitTime == 0)
                {
                    if (curWait > 0)
                    {
                        waitTime = curWait;
                    }
                }
                else if (curWait > 0 && waitTime > curWait)
                {
                    waitTime = curWait;
                }
            }
        }

        if (notConfiged) { return true; }

        return false;
    }

    /// <summary>
    /// Counts whole calendar days between the two dates after dropping their time of day; the
    /// result is negative if endTime is earlier. Example: 23:00 on the 1st to 01:00 on the 2nd
    /// gives 1. With startFrom5 both move to 18:00 and 20:00 on the 1st and give 0.
    /// </summary>
    public static int GetIntervalDay(DateTime beginTime, DateTime endTime, bool startFrom5 = false)
    {
        if (startFrom5)
        {
            beginTime = beginTime.AddHours(-ONE_DAY_START_TIME);
            endTime = endTime.AddHours(-ONE_DAY_START_TIME);
        }

        TimeSpan bts = new TimeSpan(0, -beginTime.Hour, -beginTime.Minute, -beginTime.Second, -beginTime.Millisecond);
        beginTime = beginTime.Add(bts);

        TimeSpan ets = new TimeSpan(0, -endTime.Hour, -endTime.Minute, -endTime.Second, -endTime.Millisecond);
        endTime = endTime.Add(ets);

        return (int)((endTime - beginTime).TotalDays);
    }

    private static DateTime _startTime = new DateTime(DateTime.Now.Ticks);
}
