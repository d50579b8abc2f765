/*
 * Checks DateUtil's date keywords through relations between their results, without fixing a date.
 * Every keyword is accepted in any case, and none starts after it ends. The current and previous
 * month, week and year meet without a gap, and calendar-period keywords are rejected. The
 * constructor points the tests at the shared registry.
 */
using System;
using IBM.TUAM.Common;
using Xunit;

namespace IBM.TUAM.Tests
{
    /// <summary>
    /// The date ranges of DateUtil's keywords, checked by their relations (today is not fixed).
    /// </summary>
    public class DateUtilTests
    {
        public DateUtilTests()
        {
            TestEnvironment.UseRegistry();
        }

        [Fact]
        public void KeywordRangesStartBeforeTheyEnd()
        {
            // The mixed-case spellings show that keyword matching ignores case; the keyword is
            // also the assertion message, so a failure names it.
            foreach (string keyword in new[] { "TODAY", "yesterday", "CURWEEK", "PREWEEK", "CurMonth", "PREMONTH", "CURYEAR", "PREYEAR" })
            {
                Assert.True(DateUtil.IsValidKeyword(keyword), keyword);
                Assert.True(DateUtil.GetDateStartFromKeyword(keyword) <= DateUtil.GetDateEndFromKeyword(keyword), keyword);
            }
        }

        [Fact]
        public void MonthsWeeksAndYearsJoin()
        {
            DateTime today = DateTime.Today;
            // CURMONTH runs from the 1st to the day before the next month's 1st, and PREMONTH ends
            // the day before CURMONTH starts; in March, PREMONTH runs from February 1 to the last
            // day of February.
            DateTime monthStart = DateUtil.GetDateStartFromKeyword("CURMONTH");
            Assert.Equal(new DateTime(today.Year, today.Month, 1), monthStart);
            Assert.Equal(monthStart.AddMonths(1).AddDays(-1), DateUtil.GetDateEndFromKeyword("CURMONTH"));
            Assert.Equal(monthStart.AddDays(-1), DateUtil.GetDateEndFromKeyword("PREMONTH"));
            Assert.Equal(monthStart.AddMonths(-1), DateUtil.GetDateStartFromKeyword("PREMONTH"));

            DateTime weekStart = DateUtil.GetDateStartFromKeyword("CURWEEK");
            Assert.InRange(today, weekStart, DateUtil.GetDateEndFromKeyword("CURWEEK"));
            // A week spans seven days, so the end minus the start is 6 days; which weekday it
            // starts on is left open.
            Assert.Equal(6, (DateUtil.GetDateEndFromKeyword("CURWEEK") - weekStart).Days);
            Assert.Equal(weekStart.AddDays(-1), DateUtil.GetDateEndFromKeyword("PREWEEK"));
            Assert.Equal(weekStart.AddDays(-7), DateUtil.GetDateStartFromKeyword("PREWEEK"));

            Assert.Equal(new DateTime(today.Year, 1, 1), DateUtil.GetDateStartFromKeyword("CURYEAR"));
            Assert.Equal(new DateTime(today.Year, 12, 31), DateUtil.GetDateEndFromKeyword("CURYEAR"));
            Assert.Equal(new DateTime(today.Year - 1, 12, 31), DateUtil.GetDateEndFromKeyword("PREYEAR"));
            Assert.Equal(today.AddDays(-1), DateUtil.GetDateEndFromKeyword("YESTERDAY"));
        }

        [Fact]
        public void PeriodKeywordsAreNotDateKeywords()
        {
            // ALL, CURPERIOD and FISCALYEAR are calendar-period keywords, not date keywords; empty
            // and null input must be rejected, not throw.
            foreach (string keyword in new[] { "ALL", "CURPERIOD", "FISCALYEAR", "", null })
            {
                Assert.False(DateUtil.IsValidKeyword(keyword), keyword);
            }
        }
    }
}
