using SharedKernel.Global.Entities;
using System;
using System.Globalization;

namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Date conversions between the Gregorian and the Hijri calendars.
    /// </summary>
    public static class DateUtilities
    {
        /// <summary>
        /// The Hijri date of a Gregorian date as "yyyy/MM/dd", by the Umm al-Qura calendar unless
        /// another calendar is given.
        /// </summary>
        public static string ConvertDateToHijri(DateTime date, SystemCalendars calendar = SystemCalendars.UmAlQura)
        {
            Calendar hijriCalendar = calendar == SystemCalendars.UmAlQura ? new UmAlQuraCalendar() : new HijriCalendar();
            return string.Format(CultureInfo.InvariantCulture, "{0:0000}/{1:00}/{2:00}",
                hijriCalendar.GetYear(date), hijriCalendar.GetMonth(date), hijriCalendar.GetDayOfMonth(date));
        }

        /// <summary>
        /// Whole calendar months between two dates, whichever comes first; a month counts once its
        /// day of month is reached (Jan 15 to Mar 14 is 1, to Mar 15 is 2).
        /// </summary>
        public static int GetMonthsBetween(DateTime from, DateTime to)
        {
            var earlier = from <= to ? from : to;
            var later = from <= to ? to : from;
            var months = (later.Year - earlier.Year) * 12 + later.Month - earlier.Month;
            if (later.Day < earlier.Day)
                months--;
            return months;
        }
    }
}
