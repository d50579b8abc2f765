/*
 * Unit tests for ReportLibrary's static helpers: account display, number formats, drilldown ranges
 * and URLs, identifiers, and week and period dates. Each test passes fixed inputs and expects
 * exact strings or dates.
 */
using System;
using IBM.TUAM.Messages;
using Xunit;

namespace IBM.TUAM.Tests
{
    public class ReportLibraryTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test method, so UseRegistry runs before every Fact.
        /// </summary>
        public ReportLibraryTests()
        {
            TestEnvironment.UseRegistry();
        }

        [Fact]
        public void AccountDisplay()
        {
            // Start 2 and length 5 take "AB123" from "XAB123", so the start is 1-based; a name is
            // appended after " - ".
            Assert.Equal("AB123 - Acme", ReportLibrary.DisplayAccountName("XAB123", "Acme", 2, 5));
            // A blank name leaves the code alone, with no separator.
            Assert.Equal("AB123", ReportLibrary.DisplayAccountName("XAB123", " ", 2, 5));
            // An all-blank code with a null name gives the BLANK_ACCOUNT label instead of an empty
            // string.
            Assert.Equal(ReportLabels.BLANK_ACCOUNT, ReportLibrary.DisplayAccountName("      ", null, 2, 5));
            // "xab123" from 2 for 3 gives "AB1", so the code is also upper-cased.
            Assert.Equal("AB1", ReportLibrary.DisplayAccountCode("xab123", 2, 3));
        }

        [Fact]
        public void DecimalFormats()
        {
            // A rate letter maps to an "N" format string: "f" gives four decimals and "V" gives
            // eight.
            Assert.Equal("N4", ReportLibrary.ResourceRateDecimalPositions("f"));
            Assert.Equal("N8", ReportLibrary.ResourceRateDecimalPositions("V"));
            // Unit decimals accept an int or a numeric string; a non-numeric "x" falls back to N2.
            Assert.Equal("N3", ReportLibrary.ResourceUnitsDecimalPositions(3));
            Assert.Equal("N5", ReportLibrary.ResourceUnitsDecimalPositions("5"));
            Assert.Equal("N2", ReportLibrary.ResourceUnitsDecimalPositions("x"));
        }

        [Fact]
        public void DrilldownAccount()
        {
            // The code is padded with '~' or cut to the length (5): "AB" becomes "AB~~~" and
            // "ABCDEFG" becomes "ABCDE". '~' sorts after ASCII letters and digits, so the result
            // can close a range.
            Assert.Equal("AB~~~", ReportLibrary.DrilldownAccountEnd("AB", 1, 5));
            Assert.Equal("ABCD~", ReportLibrary.DrilldownAccountEnd("ABCD", 1, 5));
            Assert.Equal("ABCDE", ReportLibrary.DrilldownAccountEnd("ABCDEFG", 1, 5));
            // The level picks an entry of "2,5,9" from 1: level 2 gives 5. Level 0 and level 4,
            // past the three entries, give 0.
            Assert.Equal(0, ReportLibrary.DrilldownAccountLength(0, "2,5,9"));
            Assert.Equal(5, ReportLibrary.DrilldownAccountLength(2, "2,5,9"));
            Assert.Equal(0, ReportLibrary.DrilldownAccountLength(4, "2,5,9"));
        }

        [Fact]
        public void MaxAndIdentifiers()
        {
            // Values are compared as numbers, so "7" beats "5" and "3"; "x" and "" neither win nor
            // throw.
            Assert.Equal("7", ReportLibrary.Max("3", "7", "x", "", "5"));
            DateTime a1 = new DateTime(2026, 1, 1), a2 = new DateTime(2026, 1, 31), u1 = new DateTime(2026, 1, 5), u2 = new DateTime(2026, 1, 6);
            // "998 " matches after trimming and gives the first date pair as short dates; "999"
            // gives the second pair; any other identifier returns the value "v" as it is.
            Assert.Equal(string.Format("{0:d} - {1:d}", a1, a2), ReportLibrary.ConvertIdentifierID("998 ", "v", a1, a2, u1, u2));
            Assert.Equal(string.Format("{0:d} - {1:d}", u1, u2), ReportLibrary.ConvertIdentifierID("999", "v", a1, a2, u1, u2));
            Assert.Equal("v", ReportLibrary.ConvertIdentifierID("100", "v", a1, a2, u1, u2));
        }

        [Fact]
        public void DrilldownUrls()
        {
            // Arguments run: file, server prefix, level lengths, start, account code, level. "A#1"
            // is URL-encoded to A%231 and is both start and end. Level "3" is past "2,5", so
            // AccountLength is 0.
            string invoice = ReportLibrary.DrilldownURLforInvoice("R.rdl", "http://h/", "2,5", "1", "A#1", "3", "2026-01-01", "2026-01-31");
            Assert.StartsWith("http://h/report.aspx?reportFile=R.rdl&AccountCodeStart=A%231&AccountCodeEnd=A%231&AccountStart=1&AccountLength=0&", invoice);
            Assert.Contains("&reportname=" + ReportLabels.INVOICE + "&", invoice);
            // An empty server prefix still builds the query, and level "2" picks length 5.
            Assert.Contains("&AccountLength=5&", ReportLibrary.DrilldownURLforInvoice("R.rdl", "", "2,5", "1", "AB", "2", "d1", "d2"));

            string sub = ReportLibrary.DrilldownURLforSubInvoice("R.rdl", "", "2,5", "1", "5", "A#", "AB", "2", "d1", "d2");
            // The start code is encoded, and the end "AB" is padded with '~' to the length
            // argument "5".
            Assert.Contains("&AccountCodeStart=A%23&AccountCodeEnd=AB~~~&", sub);

            // "AB#CD" from 2 for 3 gives "B#C", encoded as B%23C. The shorter "AB" yields only
            // "B".
            Assert.Contains("&AccountCodeStart=B%23C&", ReportLibrary.UnitsDrilldownURLforRateCode("R.rdl", "", "AB#CD", "2", "3", "CPU", "d1", "d2", "1", "0"));
            Assert.Contains("&AccountCodeStart=B&", ReportLibrary.UnitsDrilldownURLforRateCode("R.rdl", "", "AB", "2", "3", "CPU", "d1", "d2", "1", "0"));
            // "ABC" from 2 for 5 gives "BC" for both ends of the range.
            Assert.Contains("&AccountCodeStart=BC&AccountCodeEnd=BC&", ReportLibrary.UnitsDrilldownURLforRateGroup("R.rdl", "", "ABC", "2", "5", "d1", "d2", "1"));
        }

        [Fact]
        public void Weeks()
        {
            // August 2026 starts on a Saturday.
            Assert.Equal(1, ReportLibrary.GetWeek(new DateTime(2026, 8, 1)));
            // Weeks start on Sunday within the month. Saturday 1 August is week 1 on its own,
            // Sunday 2 August starts week 2, and 30 August starts week 6, so Monday the 31st is in
            // week 6.
            Assert.Equal(2, ReportLibrary.GetWeek(new DateTime(2026, 8, 2)));
            Assert.Equal(6, ReportLibrary.GetWeek(new DateTime(2026, 8, 31)));
            // Goes back to the week's Sunday but not past the 1st: 1 August stays, 31 August gives
            // 30 August, and Saturday 7 November gives Sunday 1 November.
            Assert.Equal(new DateTime(2026, 8, 1), ReportLibrary.GetFirstDayOfWeek(new DateTime(2026, 8, 1)));
            Assert.Equal(new DateTime(2026, 8, 30), ReportLibrary.GetFirstDayOfWeek(new DateTime(2026, 8, 31)));
            Assert.Equal(new DateTime(2026, 11, 1), ReportLibrary.GetFirstDayOfWeek(new DateTime(2026, 11, 7)));
        }

        [Fact]
        public void Periods()
        {
            // Period "3" of "2026" spans 1 to 31 March.
            Assert.Equal(new DateTime(2026, 3, 1), ReportLibrary.GetPeriodStart("3", "2026"));
            Assert.Equal(new DateTime(2026, 3, 31), ReportLibrary.GetPeriodEnd("3", "2026"));
            // Period "13" gives a start of 1 December.
            Assert.Equal(new DateTime(2040, 12, 1), ReportLibrary.GetPeriodStart("13", "2040"));
            Assert.Equal(new DateTime(2040, 4, 1), ReportLibrary.GetPeriodEnd("4", "2040"));
        }
    }
}
