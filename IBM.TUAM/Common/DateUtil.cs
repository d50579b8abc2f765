/*
 * Turns eight range keywords into start and end dates relative to DateTime.Today. IsValidKeyword
 * checks a keyword against the list, ignoring case. The two Get methods return today for any
 * keyword they do not handle, which includes TODAY. Weeks run Sunday to Saturday, because
 * DayOfWeek counts Sunday as 0.
 */
using System;

namespace IBM.TUAM.Common
{
    /// <summary>
    /// Date ranges named by keywords (the date-range choices of the report parameters).
    /// </summary>
    public static class DateUtil
    {
        private static readonly string[] keywords = { "TODAY", "YESTERDAY", "CURWEEK", "PREWEEK", "CURMONTH", "PREMONTH", "CURYEAR", "PREYEAR" };

        public static bool IsValidKeyword(string keyword)
        {
            // A null keyword is false, and lowercase keywords are accepted.
            return keyword != null && Array.IndexOf(keywords, keyword.ToUpperInvariant()) >= 0;
        }

        public static DateTime GetDateStartFromKeyword(string keyword)
        {
            DateTime today = DateTime.Today;
            // The keyword must not be null, since ToUpperInvariant is called on it directly.
            switch (keyword.ToUpperInvariant())
            {
                case "YESTERDAY": return today.AddDays(-1);
                // On a Wednesday (DayOfWeek 3) this goes back 3 days, to Sunday.
                case "CURWEEK": return today.AddDays(-(int)today.DayOfWeek);
                // On a Wednesday this goes back 10 days, to the Sunday before last.
                case "PREWEEK": return today.AddDays(-(int)today.DayOfWeek - 7);
                case "CURMONTH": return new DateTime(today.Year, today.Month, 1);
                case "PREMONTH": return new DateTime(today.Year, today.Month, 1).AddMonths(-1);
                case "CURYEAR": return new DateTime(today.Year, 1, 1);
                case "PREYEAR": return new DateTime(today.Year - 1, 1, 1);
                default: return today;
            }
        }

        public static DateTime GetDateEndFromKeyword(string keyword)
        {
            DateTime today = DateTime.Today;
            switch (keyword.ToUpperInvariant())
            {
                case "YESTERDAY": return today.AddDays(-1);
                // On a Wednesday this goes ahead 3 days, to Saturday.
                case "CURWEEK": return today.AddDays(6 - (int)today.DayOfWeek);
                // On a Wednesday this goes back 4 days, to last week's Saturday.
                case "PREWEEK": return today.AddDays(-(int)today.DayOfWeek - 1);
                // Taking the first of next month and stepping back one day gives the right last
                // day for months of 28 to 31 days.
                case "CURMONTH": return new DateTime(today.Year, today.Month, 1).AddMonths(1).AddDays(-1);
                // The day before the first of this month is the last day of the previous month.
                case "PREMONTH": return new DateTime(today.Year, today.Month, 1).AddDays(-1);
                case "CURYEAR": return new DateTime(today.Year, 12, 31);
                case "PREYEAR": return new DateTime(today.Year - 1, 12, 31);
                default: return today;
            }
        }
    }
}
