/*
 * Turns the time between two instants into short text in a single unit, from minutes up to 30-day
 * months. Every overload ends in the two-date method, which measures the span in minutes and
 * compares it against the unit thresholds held in the static fields.
 */
using System;

namespace Org.Utils
{
    public class ElapseHelper
    {
        /// <summary>
        /// Unit sizes are kept in minutes: hour 60, day 1440, week 10080, month 43200. Each is
        /// built from the field above it, so their textual order matters for static initialization.
        /// </summary>
        private static double minutes = 1;
        private static double hours = 60 * minutes;
        private static double days = 24 * hours;
        private static double weeks = 7 * days;
        private static double months = 30 * days;

        public static string ToString(DateTime startdate, DateTime? stopdate)
        {
            DateTime stop = stopdate.HasValue ? stopdate.GetValueOrDefault() : DateTime.Now;
            double min = stop.Subtract(startdate).TotalMinutes;

            // The first threshold the span is under picks the unit. For example, 90 minutes is not
            // under 60 but is under 1440, so it gives 1.5 hours. A negative span also lands in
            // minutes.
            if (min < hours)
            {
                return string.Format("{0:n} min(s)", min);
            }
            else if (min < days)
            {
                return string.Format("{0:n} hour(s)", Math.Round(min / hours, 2));
            }
            else if (min < weeks)
            {
                return string.Format("{0:n} day(s)", Math.Round(min / days, 2));
            }
            else if (min < months)
            {
                return string.Format("{0:n} week(s)", Math.Round(min / weeks, 2));
            }
            else
            {
                return string.Format("{0:n} month(s)", Math.Round(min / months, 2));
            }
        }

        /// <summary>
        /// A count of seconds becomes a start time that far before now.
        /// </summary>
        public static string ToString(int elapseSeconds)
        {
            return ElapseHelper.ToString(DateTime.Now.AddSeconds(elapseSeconds * -1), DateTime.Now);
        }

        public static string ToString(DateTime startdate)
        {
            return ElapseHelper.ToString(startdate, DateTime.Now);
        }
    }
}
