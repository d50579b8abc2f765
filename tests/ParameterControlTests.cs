/*
 * Drives report.aspx through a logged-on SiteSession for each parameter test report and posts the
 * form with chosen values. The viewer's HTML is read back with regular expressions: drop-down
 * options, text box values, validation messages and the rows of each named data set. Expected
 * totals are computed with direct SQL on CIMSSummary and compared with what the viewer prints. Two
 * users are used: admin, and jsmith, whose group limits the accounts and the last reporting date.
 * Remembered choices are kept in CIMSUserProfile, and reopening a report must show what the last
 * submit stored there.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using IBM.TUAM.Data;
using IBM.TUAM.Messages;
using Xunit;
using static IBM.TUAM.Tests.SiteSession;

namespace IBM.TUAM.Tests
{
    /// <summary>
    /// The report parameter controls (~/parameters/*.ascx) on report.aspx, through the reports P01..P07: what each
    /// control lists, refuses and remembers, and the rows that the viewer then shows.
    /// </summary>
    public class ParameterControlTests : IDisposable
    {
        /// <summary>
        /// Report files of the parameter test reports; each one carries a different set of
        /// parameter controls.
        /// </summary>
        private const string Invoice = "P01_DateStart.rdl", Rates = "P02_RateCode.rdl", Idents = "P03_Ident1.rdl",
            Year = "P04_year.rdl", Period = "P05_YearPeriodStart.rdl", Variance = "P06_VarDateStart.rdl", Details = "P07_TopN.rdl";
        /// <summary>
        /// Posted names of the from and to text boxes inside the two date pop-up controls.
        /// </summary>
        private const string From = "DatePopupStart$DateTextBox", To = "DatePopupEnd$DateTextBox";
        /// <summary>
        /// The site shows and takes dates in US format, so test dates are built and parsed with
        /// en-US.
        /// </summary>
        private static readonly CultureInfo Us = CultureInfo.GetCultureInfo("en-US");
        private static readonly DateTime LastReportingDate = new DateTime(2026, 10, 31); // jsmith's (group USERS)
        /// <summary>
        /// The refusal message for a date past jsmith's last reporting date, formatted as the site
        /// formats it.
        /// </summary>
        private static readonly string PastLastReportingDate = string.Format(Us, WebLabels.PastLastReportingDate, LastReportingDate);

        /// <summary>
        /// One parsed option tag; Selected and Disabled only test whether that attribute text
        /// appears in the tag.
        /// </summary>
        private sealed class Option
        {
            public string Value, Text;
            public bool Selected, Disabled;
        }

        public ParameterControlTests() => ClearProfiles();

        public void Dispose() => ClearProfiles();

        // Forgets the remembered parameter values of both users: each test starts from the defaults.
        private static void ClearProfiles()
        {
            TestEnvironment.UseRegistry();
            // Runs both before and after each test, so choices stored by a failing test cannot
            // reach the next one.
            new DbHelper().ExecuteNonQuery("DELETE FROM CIMSUserProfile WHERE UserID IN ('admin', 'jsmith')", new DbParameter[0]);
        }

        /// <summary>
        /// Formats the scalar with the invariant culture, so database sums compare as text with the
        /// viewer's cells.
        /// </summary>
        private static string Scalar(string sql) => Convert.ToString(new DbHelper().ExecuteScalar(sql), CultureInfo.InvariantCulture);

        /// <summary>
        /// COALESCE turns the sum over no rows into 0 instead of null.
        /// </summary>
        private static string Money(string where) => Scalar("SELECT COALESCE(SUM(MoneyValue), 0) FROM CIMSSummary WHERE " + where);

        /// <summary>
        /// Ends with AND, so it goes in front of the rest of a WHERE clause.
        /// </summary>
        private const string Jsmiths = "AccountCode LIKE '10%' AND "; // the accounts of jsmith's group USERS

        private static SiteSession Open(string user, string reportFile, string query = "")
        {
            // Logs on again every time, so each Open starts a new session and shows the values
            // stored in the profile before.
            SiteSession session = SiteSession.LoggedOn(user, user + "123");
            // Extra query arguments are appended as given, so they must start with &.
            session.Get("report.aspx?reportFile=" + reportFile + "&reportName=Test&type=reports" + query);
            return session;
        }

        // Presses OK with the values given as control ID, value pairs (null unchecks a check box).
        private static string Submit(SiteSession session, params string[] pairs) => session.Post("SubmitButton", Values(pairs));

        // The rows of a data set as the viewer shows them.
        private static List<string[]> Rows(string html, string dataSet)
        {
            // The viewer writes each data set as an h3 heading followed by a table; the lazy match
            // stops at the first closing table tag after it.
            Match table = Regex.Match(html, "<h3>" + dataSet + "</h3>\\s*<table[^>]*>(.*?)</table>", RegexOptions.Singleline);
            Assert.True(table.Success, "No data set " + dataSet + " in the viewer; messages: " + Summary(html));
            // Cells lose inner tags such as links and are HTML-decoded; rows without td cells are
            // dropped.
            return Regex.Matches(table.Groups[1].Value, "<tr>(.*?)</tr>", RegexOptions.Singleline).Cast<Match>()
                .Select(row => Regex.Matches(row.Groups[1].Value, "<td>(.*?)</td>").Cast<Match>().Select(c => HttpUtility.HtmlDecode(Regex.Replace(c.Groups[1].Value, "<[^>]*>", ""))).ToArray())
                .Where(cells => cells.Length > 0).ToList();
        }

        /// <summary>
        /// Picks one cell per row by zero-based index.
        /// </summary>
        private static List<string> Column(string html, string dataSet, int column) => Rows(html, dataSet).Select(row => row[column]).ToList();

        // The messages of the page's validation summary.
        private static string Summary(string html) =>
            HttpUtility.HtmlDecode(Regex.Match(html, "ValidationSummary\"[^>]*>(.*?)</div>", RegexOptions.Singleline).Groups[1].Value);

        private static void AssertRefused(string html, string message)
        {
            // A refused submit must render no report and must show the given message in the
            // summary.
            Assert.DoesNotContain("class=\"report\"", html);
            Assert.Contains(message, Summary(html));
        }

        // The options of the drop-down list whose name ends with the control ID.
        private static List<Option> Options(SiteSession session, string id)
        {
            // FindName gives the full posted name for the control ID, and it is compared with each
            // select's decoded name attribute; Single fails when the control is missing or appears
            // twice.
            string name = session.FindName(id);
            Match select = Regex.Matches(session.Html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Cast<Match>()
                .Single(m => HttpUtility.HtmlDecode(m.Groups[1].Value) == name);
            return Regex.Matches(select.Groups[2].Value, "<option([^>]*)>(.*?)</option>", RegexOptions.Singleline).Cast<Match>().Select(m => new Option
            {
                Value = HttpUtility.HtmlDecode(Regex.Match(m.Groups[1].Value, "value=\"([^\"]*)\"").Groups[1].Value),
                Text = HttpUtility.HtmlDecode(m.Groups[2].Value),
                Selected = m.Groups[1].Value.Contains("selected"),
                Disabled = m.Groups[1].Value.Contains("disabled")
            }).ToList();
        }

        /// <summary>
        /// Exactly one option must be selected.
        /// </summary>
        private static string Chosen(SiteSession session, string id) => Options(session, id).Single(o => o.Selected).Value;

        private static string TextBox(SiteSession session, string id)
        {
            // The name is escaped because posted names contain $ characters.
            string tag = Regex.Match(session.Html, "<input[^>]*name=\"" + Regex.Escape(session.FindName(id)) + "\"[^>]*>").Value;
            return HttpUtility.HtmlDecode(Regex.Match(tag, "value=\"([^\"]*)\"").Groups[1].Value);
        }

        /// <summary>
        /// Turns a US date such as 3/1/2026 into 2026-03-01, the form the viewer prints.
        /// </summary>
        private static string Iso(string usDate) => DateTime.Parse(usDate, Us).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

        // Date range (DateStart)

        [Fact]
        public void EachDateKeywordFillsTheDatesAndIsRemembered()
        {
            DateTime today = DateTime.Today;
            // The previous period is the latest one ending before the period that holds today; its
            // two dates are joined with a space, as the viewer's first two cells are.
            string previousPeriod = Scalar("SELECT to_char(MAX(PeriodBeginDate), 'YYYY-MM-DD') || ' ' || to_char(MAX(PeriodEndDate), 'YYYY-MM-DD') FROM CIMSCalendar " +
                "WHERE PeriodEndDate < (SELECT PeriodBeginDate FROM CIMSCalendar WHERE CURRENT_DATE BETWEEN PeriodBeginDate AND PeriodEndDate)");
            Dictionary<string, string> expected = new Dictionary<string, string>
            {
                { "TODAY", today.ToString("yyyy-MM-dd") + " " + today.ToString("yyyy-MM-dd") },
                { "CURYEAR", today.Year + "-01-01 " + today.Year + "-12-31" },
                { "PREYEAR", (today.Year - 1) + "-01-01 " + (today.Year - 1) + "-12-31" },
                { "ALL", Scalar("SELECT MIN(Year) FROM CIMSCalendar") + "-01-01 " + today.Year + "-12-31" },
                { "PREPERIOD", previousPeriod }
            };
            SiteSession session = Open("admin", Invoice);
            // Disabled options and the Custom entry are skipped; each remaining value is the from
            // date, the to date and the keyword, joined by ||.
            List<Option> keywords = Options(session, "RangeDropdown").Where(o => !o.Disabled && !o.Value.EndsWith("||Custom")).ToList();
            // Every keyword the list offers must be one of those with an expected range.
            Assert.Subset(new HashSet<string>(keywords.Select(o => o.Value.Split(new[] { "||" }, StringSplitOptions.None)[2])), new HashSet<string>(expected.Keys));
            // PREYEAR is submitted twice and last, so it is the choice stored for the next visit.
            foreach (Option keyword in keywords.Concat(keywords.Where(o => o.Value.EndsWith("||PREYEAR"))))
            {
                string[] parts = keyword.Value.Split(new[] { "||" }, StringSplitOptions.None);
                // The page is reloaded before each submit, so the post starts from a fresh form,
                // not from the viewer output.
                session.Get(session.Url.AbsoluteUri);
                string[] shown = Rows(Submit(session, "RangeDropdown", keyword.Value, From, parts[0], To, parts[1]), "Selection")[0];
                // The viewer prints the posted dates in ISO form, and for each known keyword they
                // must equal the range computed independently.
                Assert.Equal(Iso(parts[0]) + " " + Iso(parts[1]), shown[0] + " " + shown[1]);
                if (expected.ContainsKey(parts[2]))
                {
                    Assert.Equal(expected[parts[2]], shown[0] + " " + shown[1]);
                }
            }
            // A new logon shows the last keyword selected, with its dates in US format.
            SiteSession again = Open("admin", Invoice);
            Assert.EndsWith("||PREYEAR", Options(again, "RangeDropdown").Single(o => o.Selected).Value);
            Assert.Equal(new DateTime(today.Year - 1, 1, 1).ToString("d", Us), TextBox(again, From));
            Assert.Equal(new DateTime(today.Year - 1, 12, 31).ToString("d", Us), TextBox(again, To));
        }

        [Fact]
        public void CustomDatesAreCheckedAndRemembered()
        {
            SiteSession admin = Open("admin", Invoice);
            string custom = Options(admin, "RangeDropdown").Single(o => o.Text == WebLabels.Custom).Value;
            // A from date after the to date is refused. The valid range then lists both divisions,
            // and the second invoice row's money is the total of accounts starting with 20 in
            // March and April.
            AssertRefused(Submit(admin, "RangeDropdown", custom, From, "4/30/2026", To, "3/1/2026"), WebLabels.InvalidDateRange);
            string html = Submit(admin, "RangeDropdown", custom, From, "3/1/2026", To, "4/30/2026");
            Assert.Equal(new[] { "2026-03-01", "2026-04-30" }, Rows(html, "Selection")[0].Take(2));
            Assert.Equal(new[] { "10", "20" }, Column(html, "Invoice", 1));
            Assert.Equal(Money("AccountCode LIKE '20%' AND StartDate >= '2026-03-01' AND EndDate <= '2026-04-30'"), Rows(html, "Invoice")[1][4]);
            admin = Open("admin", Invoice);
            Assert.Equal(WebLabels.Custom, Options(admin, "RangeDropdown").Single(o => o.Selected).Text);
            Assert.Equal(new[] { "3/1/2026", "4/30/2026" }, new[] { TextBox(admin, From), TextBox(admin, To) });
            string late = LastReportingDate.AddDays(1).ToString("d", Us);
            // One day past the last reporting date is refused for jsmith, while admin may run the
            // report to that date.
            AssertRefused(Submit(Open("jsmith", Invoice), From, "10/1/2026", To, late), PastLastReportingDate);
            Assert.Equal(Iso(late), Rows(Submit(admin, From, "10/1/2026", To, late), "Selection")[0][1]);
        }

        // Account range, structure and level (AccountCodeStart, AccountCodeStructure, InvoiceLevel)

        [Fact]
        public void AccountListsAreTheUsersAndATypedCodeIsPadded()
        {
            SiteSession jsmith = Open("jsmith", Invoice);
            // The group of jsmith has one structure, so no structure list is rendered. The start
            // list holds a blank all entry, and the end list a ~~~ highest entry, each with Custom
            // added.
            Assert.Null(jsmith.FindName("AccountCodeStructureList"));
            Assert.Equal(new[] { "", "10", WebLabels.Custom }, Options(jsmith, "AccountStartList").Select(o => o.Value.Trim()));
            Assert.Equal(new[] { "10", "~~~", WebLabels.Custom }, Options(jsmith, "AccountEndList").Select(o => o.Value));
            Assert.Equal(new[] { "10" }, Column(Submit(jsmith, From, "1/1/2026", To, "10/31/2026"), "Invoice", 1));
            SiteSession admin = Open("admin", Invoice);
            Assert.Equal(new[] { "DIVISION", "STANDARD" }, Options(admin, "AccountCodeStructureList").Select(o => o.Value));
            Assert.Equal("STANDARD", Options(admin, "AccountCodeStructureList").Single(o => o.Selected).Value);
            Assert.Equal(new[] { "", "10", "20", WebLabels.Custom }, Options(admin, "AccountStartList").Select(o => o.Value.Trim()));
            // Custom codes come from the text boxes. The selection shows the end code 2 padded
            // with ~ to 2~~, so the range 15 to 2~~ takes division 20 but not 10.
            string html = Submit(admin, From, "1/1/2026", To, "10/31/2026",
                "AccountStartList", WebLabels.Custom, "AccountStartText", "15", "AccountEndList", WebLabels.Custom, "AccountEndText", "2");
            Assert.Equal(new[] { "15 - 2", "15", "2~~" }, Rows(html, "Selection")[0].Skip(2).Take(3));
            Assert.Equal(new[] { "20" }, Column(html, "Invoice", 1));
            Assert.Equal(Money("AccountCode LIKE '20%' AND StartDate >= '2026-01-01' AND EndDate <= '2026-10-31'"), Rows(html, "Invoice")[0][4]);
            admin = Open("admin", Invoice);
            // Reopening shows Custom selected in both lists, with the typed codes back in the text
            // boxes.
            Assert.Equal(new[] { WebLabels.Custom, "15", WebLabels.Custom, "2" }, new[] { Options(admin, "AccountStartList").Single(o => o.Selected).Value,
                TextBox(admin, "AccountStartText"), Options(admin, "AccountEndList").Single(o => o.Selected).Value, TextBox(admin, "AccountEndText") });
        }

        [Fact]
        public void StructureReloadsTheLevelsAndLevelReloadsTheAccounts()
        {
            SiteSession admin = Open("admin", Invoice);
            // Each level is listed as its description and cumulative length, through the
            // AccountCodeLevelFormat label.
            Assert.Equal(new[] { "Division,2", "Department,5", "Project,9" }.Select(l => string.Format(WebLabels.AccountCodeLevelFormat, l.Split(',')[0], l.Split(',')[1])),
                Options(admin, "AccountLevelList").Select(o => o.Text));
            // Posting for the structure list reloads the level list with the DIVISION structure's
            // two levels.
            admin.Post("$AccountCodeStructureList", Values("AccountCodeStructureList", "DIVISION"));
            List<Option> levels = Options(admin, "AccountLevelList");
            Assert.Equal(new[] { string.Format(WebLabels.AccountCodeLevelFormat, "Division", 2), string.Format(WebLabels.AccountCodeLevelFormat, "Account", 9) },
                levels.Select(o => o.Text));
            // The blank all start value is padded with spaces to the chosen level's length: 2 for
            // the first level, then 9 after choosing the second; the highest end value is then ten
            // tildes.
            Assert.Equal(new string(' ', 2), Options(admin, "AccountStartList")[0].Value);
            admin.Post("$AccountLevelList", Values("AccountLevelList", levels[1].Value));
            Assert.Equal(new string(' ', 9), Options(admin, "AccountStartList")[0].Value);
            Assert.Equal(new string('~', 10), Options(admin, "AccountEndList").Single(o => o.Text == WebLabels.HighestAccount).Value);
            string html = Submit(admin, From, "10/1/2026", To, "10/31/2026");
            Assert.Equal(new[] { "1 Division 2", "2 Account 9" }, Rows(html, "Structure").Select(r => string.Join(" ", r)));
            Assert.Equal(new[] { "2,9", "2", "3", "9", "2", "0", "0", "0" }, Rows(html, "Selection")[0].Skip(5));
            // At the 9-character level the invoice lists full account codes from both divisions.
            Assert.Equal(new[] { "101000001", "101000002", "102000001", "201000001", "201000002", "202000001" }, Column(html, "Invoice", 1));
            Assert.Equal(Money("AccountCode = '202000001' AND AccountingStartDate = '2026-10-01'"), Rows(html, "Invoice")[5][4]);
        }

        // Rate codes, rate groups and identifiers (RateCode, RateGroup, Ident1, IdentNumber; RateCodeS1 is on P06, RateGroup4DetRpts
        // on P05, AllIdent1 on P04): each control shows the user's last choice when he comes back.

        [Fact]
        public void RateCodeAndRateGroupAreRemembered()
        {
            SiteSession session = Open("jsmith", Rates);
            // jsmith sees every rate code and both rate groups.
            Assert.Equal(new[] { "CPUHRS", "CPUIO", "DISKGB", "DISKIO", "MEMGBH", "TAPEGB" }, Options(session, "RateCodeList").Select(o => o.Value));
            Assert.Equal(new[] { "CPU and memory", "Disk and tape storage" }, Options(session, "RateGroupList").Select(o => o.Text));
            // The RateCode set holds code, description, units and money over the user's accounts
            // only; the RateGroup set lists the three rates of group 2.
            string html = Submit(session, "RateCodeList", "DISKGB", "RateGroupList", "2");
            Assert.Equal(new[] { "DISKGB", "Disk GB days", Scalar("SELECT SUM(ResourceUnits) FROM CIMSSummary WHERE " + Jsmiths + "RateCode = 'DISKGB'"),
                Money(Jsmiths + "RateCode = 'DISKGB'") }, Rows(html, "RateCode")[0].Take(4));
            Assert.Equal(new[] { "DISKGB", "DISKIO", "TAPEGB" }, Column(html, "RateGroup", 1));
            Assert.Equal(Money(Jsmiths + "RateCode = 'TAPEGB'"), Rows(html, "RateGroup")[2][2]);
            session = Open("jsmith", Rates);
            // Both choices are stored and shown selected after a new logon.
            Assert.Equal(new[] { "DISKGB", "2" }, new[] { Chosen(session, "RateCodeList"), Chosen(session, "RateGroupList") });
        }

        [Fact]
        public void IdentifiersOfTheRateDrilledIntoByItsLink()
        {
            SiteSession session = Open("jsmith", Rates);
            // The fifth cell of the rate row is a drill-down URL, rendered as a link that opens a
            // new window; following it opens the identifier report for that rate.
            string html = Submit(session, "RateCodeList", "CPUHRS"), link = Rows(html, "RateCode")[0][4];
            Assert.Contains("<td><a href=\"" + HttpUtility.HtmlEncode(link) + "\" target=\"_blank\">", html);
            session.Get(link);
            // The first identifier list starts with 998 and 999, the accounting and usage date
            // choices, ahead of the identifier numbers; the second list starts with an optional
            // entry.
            Assert.Equal(new[] { "998", "999", "3", "1", "2" }, Options(session, "Ident1List").Select(o => o.Value));
            Assert.Equal(new[] { WebLabels.AccountingDates, WebLabels.UsageDates }, Options(session, "Ident1List").Take(2).Select(o => o.Text));
            Assert.Equal(WebLabels.Optional, Options(session, "Ident2List")[0].Text);
            Assert.Equal(new[] { "3", "1", "2" }, Options(session, "IdentifierList").Select(o => o.Value));
            html = Submit(session, "Ident1List", "999", "Ident2List", "2", "IdentifierList", "1");
            // Each Ident row holds the slot, the chosen value, its label and its name, so the
            // usage date choice has a label but an empty name.
            Assert.Equal(new[] { "1 999 " + WebLabels.UsageDates + " ", "2 2 User ID USERID" }, Rows(html, "Ident").Select(r => string.Join(" ", r)));
            Assert.Equal(new[] { "1", "System ID", "CPUHRS CPUIO DISKGB DISKIO MEMGBH" }, Rows(html, "IdentNumber").Single());
            session.Get(link);
            Assert.Equal(new[] { "999", "2" }, new[] { Chosen(session, "Ident1List"), Chosen(session, "Ident2List") });
        }

        [Fact]
        public void NoIdentifiersAreSaid()
        {
            string noIdentifiers = HttpUtility.HtmlEncode(WebLabels.NoIdentifiersMessage);
            // An unknown rate code leaves no identifiers, so a message replaces the lists. A rate
            // group with no identifiers renders an empty list, and submitting is refused with the
            // same message.
            SiteSession session = Open("jsmith", Idents, "&RateCode=NOSUCH&RateGroupNumber=1");
            Assert.Matches("NoIdentifiersLabel\"[^>]*>" + Regex.Escape(noIdentifiers) + "<", session.Html);
            Assert.Null(session.FindName("Ident1List"));
            session = Open("jsmith", Idents, "&RateCode=CPUHRS&RateGroupNumber=99");
            Assert.Empty(Options(session, "IdentifierList"));
            AssertRefused(Submit(session), WebLabels.NoIdentifiersMessage);
        }

        // Periods (year, YearPeriodStart, VarDateStart)

        [Fact]
        public void YearAndPeriodRunToTheLastReportingDate()
        {
            SiteSession jsmith = Open("jsmith", Year);
            // The year list runs to next year.
            Assert.Equal((DateTime.Today.Year + 1).ToString(), Options(jsmith, "YearList").Last().Value);
            // For 2026, jsmith gets periods 1 to 10 only, the last ending on the last reporting
            // date, and 2027 is refused. Admin gets all twelve 2026 periods, and zero money in
            // every 2027 period.
            List<string[]> periods = Rows(Submit(jsmith, "YearList", "2026"), "Periods");
            Assert.Equal(Enumerable.Range(1, 10).Select(p => p.ToString()), periods.Select(p => p[1]));
            Assert.Equal(new[] { "2026-10-31", Money(Jsmiths + "AccountingStartDate = '2026-10-01'") }, new[] { periods[9][3], periods[9][5] });
            AssertRefused(Submit(Open("jsmith", Year), "YearList", "2027"), PastLastReportingDate);
            Assert.Equal(12, Rows(Submit(Open("admin", Year), "YearList", "2026"), "Periods").Count);
            Assert.Equal(new[] { "0" }, Column(Submit(Open("admin", Year), "YearList", "2027"), "Periods", 5).Distinct());
            jsmith = Open("jsmith", Period);
            // The period list still holds all twelve periods; a period past the limit is refused
            // only on submit.
            Assert.Equal(12, Options(jsmith, "PeriodList").Count);
            Assert.Equal(new[] { "2026", "10", "2026-10-01", "2026-10-31", Scalar("SELECT COUNT(*) FROM CIMSSummary WHERE " + Jsmiths + "AccountingStartDate = '2026-10-01'"),
                Money(Jsmiths + "AccountingStartDate = '2026-10-01'") }, Rows(Submit(jsmith, "YearList", "2026", "PeriodList", "10"), "Period").Single());
            AssertRefused(Submit(Open("jsmith", Period), "YearList", "2026", "PeriodList", "11"), PastLastReportingDate);
            Assert.Equal(Money("AccountingStartDate = '2026-11-01'"), Rows(Submit(Open("admin", Period), "YearList", "2026", "PeriodList", "11"), "Period").Single()[5]);
        }

        [Fact]
        public void RatesOfARateGroupGraphAndAnyIdentifiersAreRemembered()
        {
            SiteSession session = Open("jsmith", Period);
            Assert.Equal(new[] { "3", "1", "2" }, Options(session, "IdentifierList").Select(o => o.Value));
            // Changing the rate group reloads the identifier list with that group's identifiers.
            session.Post("$RateGroupList", Values("RateGroupList", "2"));
            Assert.Equal(new[] { "5", "1", "4" }, Options(session, "IdentifierList").Select(o => o.Value));
            Assert.Equal(new[] { "Disk and tape storage 1 DISKGB 2 Storage class True", "Disk and tape storage 2 DISKIO 0 Storage class False",
                "Disk and tape storage 3 TAPEGB 2 Storage class False" }, Rows(Submit(session, "YearList", "2026", "PeriodList", "10", "IdentifierList", "5"), "GroupRates").Select(r => string.Join(" ", r)));
            session = Open("jsmith", Period);
            Assert.Equal(new[] { "2", "5" }, new[] { Chosen(session, "RateGroupList"), Chosen(session, "IdentifierList") });

            session = Open("jsmith", Year);
            // AllIdent1List holds every identifier; the second slot starts with 0, labelled not
            // used.
            Assert.Equal(new[] { "3", "5", "1", "2", "4" }, Options(session, "AllIdent1List").Select(o => o.Value));
            Assert.Equal(new[] { "0", WebLabels.NotUsed }, new[] { Options(session, "AllIdent2List")[0].Value, Options(session, "AllIdent2List")[0].Text });
            // Graph Y fills the Graph set. Slot 2 stays at 0 and is left out, so AllIdent lists
            // only slots 1 and 3.
            string html = Submit(session, "YearList", "2026", "GraphList", "Y", "AllIdent1List", "4", "AllIdent3List", "5");
            Assert.Equal(new[] { "CPU", "STORAGE" }, Column(html, "Graph", 0));
            Assert.Equal(new[] { "1 4 VOLSER Volume serial", "3 5 STORCLASS Storage class" }, Rows(html, "AllIdent").Select(r => string.Join(" ", r)));
            // With graph N the Graph set is empty.
            Assert.Empty(Rows(Submit(Open("jsmith", Year), "YearList", "2026", "GraphList", "N"), "Graph"));
            session = Open("jsmith", Year);
            Assert.Equal(new[] { "N", "4", "5" }, new[] { Chosen(session, "GraphList"), Chosen(session, "AllIdent1List"), Chosen(session, "AllIdent3List") });
        }

        [Fact]
        public void VarianceComparesWithThePreviousPeriodOrLastYear()
        {
            SiteSession jsmith = Open("jsmith", Variance);
            // Compare value 1 is the previous period and 2 the same month last year; the second
            // rate code list can stay at 0, not used.
            Assert.Equal(new[] { WebLabels.PreviousPeriod, WebLabels.LastYear }, Options(jsmith, "CompareList").Select(o => o.Text));
            Assert.Equal("CPUHRS - CPU hours", Options(jsmith, "RateCode1List")[0].Text);
            Assert.Equal(new[] { "0", WebLabels.NotUsed }, new[] { Options(jsmith, "RateCode2List")[0].Value, Options(jsmith, "RateCode2List")[0].Text });
            string html = Submit(jsmith, "YearList", "2026", "MonthList", "3", "CompareList", "1", "RateCode1List", "MEMGBH", "RateCode2List", "TAPEGB");
            List<string[]> rows = Rows(html, "Variance");
            // Row 0 is the chosen month and row 1 the month compared with it, each with the money
            // of the user's accounts.
            Assert.Equal(new[] { "2026-03-01", "2026-03-31", Money(Jsmiths + "StartDate >= '2026-03-01' AND EndDate <= '2026-03-31'") }, rows[0].Skip(2));
            Assert.Equal(new[] { "2026-02-01", "2026-02-28", Money(Jsmiths + "StartDate >= '2026-02-01' AND EndDate <= '2026-02-28'") }, rows[1].Skip(2));
            Assert.Equal(new[] { "MEMGBH", "TAPEGB" }, Column(html, "RateCodes", 0));
            jsmith = Open("jsmith", Variance);
            Assert.Equal(new[] { "MEMGBH", "TAPEGB" }, new[] { Chosen(jsmith, "RateCode1List"), Chosen(jsmith, "RateCode2List") });
            // January's previous period is December of the year before, and March compared with
            // last year is March 2025; the test data has no money in either.
            rows = Rows(Submit(Open("jsmith", Variance), "YearList", "2026", "MonthList", "1", "CompareList", "1"), "Variance");
            Assert.Equal(new[] { "2025-12-01", "2025-12-31", "0" }, rows[1].Skip(2));
            rows = Rows(Submit(Open("jsmith", Variance), "YearList", "2026", "MonthList", "3", "CompareList", "2"), "Variance");
            Assert.Equal(new[] { "2025-03-01", "2025-03-31", "0" }, rows[1].Skip(2));
            // November 2026 is past the last reporting date, so it is refused.
            AssertRefused(Submit(Open("jsmith", Variance), "YearList", "2026", "MonthList", "11"), PastLastReportingDate);
        }

        // The rest (TopN, TransactionType, TransIDStart, StartValue, InvoiceNumber, DateDrillDown, DetailLoadTracking)

        [Fact]
        public void TopNIsOneToTen()
        {
            // The largest money total of one account and rate; ORDER BY 1 DESC LIMIT 1 picks it,
            // and TRUE lets the shared prefix end the WHERE clause.
            string top = Money(Jsmiths + "TRUE GROUP BY AccountCode, RateCode ORDER BY 1 DESC LIMIT 1");
            // Pairs of the typed value and the expected row count: 3 gives 3 rows, while 25 and 0
            // both give 10, and the top row is always the largest total.
            foreach (string[] topN in new[] { new[] { "3", "3" }, new[] { "25", "10" }, new[] { "0", "10" } })
            {
                List<string[]> rows = Rows(Submit(Open("jsmith", Details), "TextBoxTopN", topN[0]), "TopN");
                Assert.Equal(int.Parse(topN[1]), rows.Count);
                Assert.Equal(top, rows[0][2]);
            }
        }

        [Fact]
        public void TransactionsRatesAndInvoices()
        {
            SiteSession session = Open("jsmith", Details);
            // Values and labels pair up as A all, M miscellaneous, R recurring and C credit.
            Assert.Equal(new[] { "A", "M", "R", "C" }, Options(session, "TransactionTypeList").Select(o => o.Value));
            Assert.Equal(new[] { WebLabels.All, WebLabels.Miscellaneous, WebLabels.Recurring, WebLabels.Credit }, Options(session, "TransactionTypeList").Select(o => o.Text));
            Assert.Equal(new[] { "T0002" }, Column(Submit(session, "TransactionTypeList", "R"), "Transactions", 0));
            // The page prints the end ID T0 padded with ~ to T0~~~~, and only T0006 remains in
            // that range; the rate range CPUH to D keeps the four rates from CPUHRS to DISKIO.
            string html = Submit(Open("jsmith", Details), "TransactionTypeList", "A", "TransIDStart$StartValueTextBox", "T0003", "TransIDStart$EndValueTextBox", "T0",
                "StartValue$StartValueTextBox", "CPUH", "StartValue$EndValueTextBox", "D");
            Assert.Equal(new[] { "T0006" }, Column(html, "Transactions", 0));
            Assert.Contains("<p>TransIDEnd: T0~~~~</p>", html);
            Assert.Equal(new[] { "CPUHRS", "CPUIO", "DISKGB", "DISKIO" }, Column(html, "Rates", 0));
            // Empty start and end values set no limit, so all six rates are listed.
            Assert.Equal(6, Rows(Submit(Open("jsmith", Details), "StartValue$StartValueTextBox", "", "StartValue$EndValueTextBox", ""), "Rates").Count);
            Assert.Equal(new[] { "1001", "10", "Finance", "2026-10-01", "2026-10-31", Money(Jsmiths + "AccountingStartDate = '2026-10-01'") },
                Rows(Submit(Open("jsmith", Details), "InvoiceNumberTextBox", "1001"), "Invoice").Single());
            // An invoice number with the letter O in it is refused: no report, at least one listed
            // error, and the page title becomes the validation error label.
            html = Submit(Open("jsmith", Details), "InvoiceNumberTextBox", "10O1");
            Assert.DoesNotContain("class=\"report\"", html);
            Assert.Contains("<li>", Summary(html));
            Assert.Matches("<title>\\s*" + Regex.Escape(WebLabels.FormValidationErrors) + "\\s*</title>", html);
        }

        [Fact]
        public void DateDrillDownAndLoad()
        {
            SiteSession session = Open("jsmith", Details);
            List<Option> loads = Options(session, "DetailLoadTrackingList");
            // The load list for jsmith stops at the last reporting date, while admin's holds every
            // load with detail records.
            Assert.Equal(Scalar("SELECT COUNT(*) FROM CIMSLoadTracking WHERE DetailRecords > 0 AND EndDate <= '2026-10-31'"), loads.Count.ToString());
            Assert.Equal(Scalar("SELECT COUNT(*) FROM CIMSLoadTracking WHERE DetailRecords > 0"), Options(Open("admin", Details), "DetailLoadTrackingList").Count.ToString());
            // With the check box on, the drill-down lists the months 2026-01 to 2026-11; load 5
            // shows its tracking row, with the money of that load for the user's accounts.
            string html = Submit(session, "DateDrillDownCheckBox", "on", "DetailLoadTrackingList", "5");
            Assert.Equal(Enumerable.Range(1, 11).Select(m => "2026-" + m.ToString("00")), Column(html, "DateDrillDown", 0));
            Assert.Equal(new[] { "5", "VMWARE", "2026-03-01", "2026-03-31", "9", Money(Jsmiths + "LoadTrackingUID = 5") }, Rows(html, "Load").Single());
            // Posting null unchecks the box, leaving one total row over all of the user's money.
            html = Submit(Open("jsmith", Details), "DateDrillDownCheckBox", null);
            Assert.Equal(new[] { "Total " + Money(Jsmiths + "TRUE") }, Rows(html, "DateDrillDown").Select(r => string.Join(" ", r)));
        }
    }
}
