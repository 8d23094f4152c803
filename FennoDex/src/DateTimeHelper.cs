/*
 * Date arithmetic for aggregation buckets: GetCurrentBorder returns the start of the hour, day,
 * Monday-based week or month holding a time, and GetNextBorder the start of the next one, so a
 * range can be walked bucket by bucket. Time finer than the bucket is dropped. The ISO 8601
 * helpers compute a Monday-first week number and the year it belongs to, using one shared
 * invariant-culture calendar.
 */
using System;
using System.Globalization;

namespace FennoDex
{
    internal static class DateTimeHelper
    {
        internal static DateTime GetNextHour(DateTime time)
        {
            return GetHour(time).AddHours(1);
        }

        internal static DateTime GetNextDay(DateTime time)
        {
            return time.Date.AddDays(1);
        }

        internal static DateTime GetNextWeek(DateTime time)
        {
            // Returns the next Monday at midnight: Sunday is 0 and goes one day ahead, other days
            // add 8 minus their number, e.g. Wednesday (3) plus 5 days.
            if (DayOfWeek.Sunday == time.DayOfWeek)
            {
                return GetNextDay(time);
            }
            else
            {
                return time.Date.AddDays(8 - (int)time.DayOfWeek);
            }
        }

        internal static DateTime GetNextMonth(DateTime time)
        {
            DateTime middle = new DateTime(time.Year, time.Month, 1);   // 月の初日に移動してから来月に
            return middle.AddMonths(1);
        }

        /// <summary>
        /// A unit outside the four handled throws ArgumentException, as it does in
        /// GetCurrentBorder.
        /// </summary>
        internal static DateTime GetNextBorder(DateTime time, ShowResultSettings.Unit unit)
        {
            switch (unit)
            {
                case ShowResultSettings.Unit.Day:
                    return GetNextDay(time);
                case ShowResultSettings.Unit.Week:
                    return GetNextWeek(time);
                case ShowResultSettings.Unit.Month:
                    return GetNextMonth(time);
                case ShowResultSettings.Unit.Hour:
                    return GetNextHour(time);
                default:
                    throw new ArgumentException("Unit is out of range");
            }
        }

        internal static DateTime GetHour(DateTime time)
        {
            return (time.Date.AddHours(time.Hour));
        }

        internal static DateTime GetDay(DateTime time)
        {
            return (time.Date);
        }

        internal static DateTime GetWeek(DateTime time)
        {
            // Returns the Monday starting the week; Sunday counts as the last day and goes back 6
            // days, while e.g. Thursday (4) goes back 3.
            if (DayOfWeek.Sunday == time.DayOfWeek)
            {
                return time.Date.AddDays(-6);
            }
            else
            {
                return time.Date.AddDays(1 - (int)time.DayOfWeek);
            }
        }

        internal static DateTime GetMonth(DateTime time)
        {
            return (new DateTime(time.Year, time.Month, 1));
        }

        internal static DateTime GetCurrentBorder(DateTime time, ShowResultSettings.Unit unit)
        {
            switch (unit)
            {
                case ShowResultSettings.Unit.Hour:
                    return GetHour(time);
                case ShowResultSettings.Unit.Day:
                    return GetDay(time);
                case ShowResultSettings.Unit.Week:
                    return GetWeek(time);
                case ShowResultSettings.Unit.Month:
                    return GetMonth(time);
                default:
                    throw new ArgumentException("Unit is out of range");
            }
        }

        /// <summary>
        /// ISO 8601 の週番号とその年を 12/29-1/4 一つの週と見て返します。
        /// </summary>
        /// <param name="time">対象の時刻</param>
        /// <param name="year">年</param>
        /// <param name="week">第何週か</param>
        internal static void GetIso8601YearAndWeekOfYear(DateTime time, out int year, out int week)
        {
            year = time.Year;
            week = GetIso8601WeekOfYear(time);
            // Late December days that belong to ISO week 1 of the next year have their year moved
            // forward by one, and early January days in week 52 or 53 back by one.
            if ((12 == time.Month) && (1 == week))
            {   // 12/31がまたぐと週番号は1になる
                ++year;
            }
            else if ((1 == time.Month) && (52 <= week))
            {
                --year;
            }
        }

        /// <summary>
        /// 月曜始まりの ISO 8601 の週番号を返します。
        /// </summary>
        internal static int GetIso8601WeekOfYear(DateTime time)
        {
            // Moving Monday to Wednesday ahead by 3 days lands on Thursday to Saturday of the same
            // week, so FirstFourDayWeek yields the ISO number, including week 1 for a
            // late-December Monday whose Thursday falls in January.
            DayOfWeek dow = cal.GetDayOfWeek(time);
            if (DayOfWeek.Monday <= dow &&
                DayOfWeek.Wednesday >= dow)
            {   // 月曜～水曜は3日進めて同じ週の木曜以降として数える
                time = time.AddDays(3);
            }
            return cal.GetWeekOfYear(
                time,
                CalendarWeekRule.FirstFourDayWeek,
                DayOfWeek.Monday);
        }

        /// <summary>
        /// Calendar of the invariant culture, so week numbers don't depend on the user's locale.
        /// </summary>
        static Calendar cal = CultureInfo.InvariantCulture.Calendar;
    }
}
