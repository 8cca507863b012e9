using System;
using System.IO;

/// <summary>
/// One opening window of a template: open_time_type tells how start and end repeat (0 = not
/// set).
/// </summary>
public class OPEN_TIME
{
    public enum OPEN_TIME_TYPE
    {
        TIME_NONE = 0,
        TIME_DATE = 1,
        TIME_DAY = 2,
        TIME_WEEK = 3,
        TIME_MONTH = 4,
    }

    /// <summary>
    /// Weekday number (Monday 1 .. Sunday 7) by DayOfWeek.
    /// </summary>
    public static readonly int[] week_map = { 7, 1, 2, 3, 4, 5, 6 };

    /// <summary>
    /// A point of the window; which parts count depends on the window type.
    /// </summary>
    public class TIME_POINT
    {
        public int year;
        public int month;
        public int day;
        public int hour;
        public int min;
        public int wday;

        public void load_data(BinaryReader br)
        {
            year = br.ReadInt32();
            month = br.ReadInt32();
            day = br.ReadInt32();
            hour = br.ReadInt32();
            min = br.ReadInt32();
            wday = br.ReadInt32();
        }

        /// <summary>
        /// This date and time is at or before cur.
        /// </summary>
        public bool Before(DateTime cur)
        {
            return new DateTime(year, month, day, hour, min, 0) <= cur;
        }

        public bool BeforePerDay(DateTime cur)
        {
            return hour * 60 + min <= cur.Hour * 60 + cur.Minute;
        }

        public bool AfterPerDay(DateTime cur)
        {
            return hour * 60 + min > cur.Hour * 60 + cur.Minute;
        }

        /// <summary>
        /// On the last day of a month a day past the month's end counts as that last day.
        /// </summary>
        public bool BeforePerMonth(DateTime cur, bool isEndMonth)
        {
            int d = (isEndMonth && day > cur.Day) ? cur.Day : day;
            return (d * 24 + hour) * 60 + min <= (cur.Day * 24 + cur.Hour) * 60 + cur.Minute;
        }

        public bool BeforePerWeek(DateTime cur)
        {
            return (wday * 24 + hour) * 60 + min <= (week_map[(int)cur.DayOfWeek] * 24 + cur.Hour) * 60 + cur.Minute;
        }
    }

    public int open_time_type;
    public TIME_POINT start;
    public TIME_POINT end;

    public void load_data(BinaryReader br)
    {
        open_time_type = br.ReadInt32();
        start = new TIME_POINT();
        start.load_data(br);
        end = new TIME_POINT();
        end.load_data(br);
    }
}
