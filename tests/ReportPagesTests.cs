/*
 * Integration tests that drive the site over HTTP as admin and jsmith through SiteSession, and
 * compare the pages with values queried straight from the database. The constructor snapshots
 * every entry under the reports folder and every CIMSUserProfile row. Dispose deletes any entry
 * not in the snapshot and rewrites the profile table from it. Changes a test makes to other tables
 * (group links, favourites, custom reports) are undone in that test's own finally block. Query and
 * Execute open a new DbHelper per call. Match and its wrappers pull HTML-decoded values out of
 * pages with regular expressions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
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
    /// The report pages over HTTP: report lists, report parameters and the viewer, publishing and the published
    /// reports, favourites, and custom reports made from templates. Dispose removes the files a test made under
    /// the site's reports folder and puts the users' profiles back.
    /// </summary>
    public class ReportPagesTests : IDisposable
    {
        /// <summary>
        /// The report page for Account Summary with no parameter values; R001March adds account
        /// prefix 10 and the March 2026 range in the query string.
        /// </summary>
        private const string R001 = "report.aspx?reportId=1&reportFile=R001.rdl&reportName=Account+Summary&type=reports";
        private const string R001March = R001 + "&AccountPrefix=10&UsageFrom=2026-03-01&UsageTo=2026-03-31&MinimumUnits=0&IncludeStorage=False";
        private const string R002 = "report.aspx?reportId=3&reportFile=R002.rdl&reportName=Unassigned+Summary&type=reports";
        /// <summary>
        /// A null SiteRoot turns this into the relative path "reports".
        /// </summary>
        private static readonly string Reports = Path.Combine(TestEnvironment.SiteRoot ?? "", "reports");
        /// <summary>
        /// Published copies sit under this folder as location, then owner (none for global), then
        /// period, then name and extension, as the checks in the publish test build them.
        /// </summary>
        private static readonly string Saved = Path.Combine(Reports, "saved", "reports");
        /// <summary>
        /// Paths that existed before the test; Dispose deletes only entries missing from this set.
        /// </summary>
        private readonly HashSet<string> files;
        private readonly DataTable profiles;

        public ReportPagesTests()
        {
            TestEnvironment.UseRegistry();
            // Taken per instance, and so per test, so each Dispose removes only what its own test
            // left behind.
            files = new HashSet<string>(Directory.GetFileSystemEntries(Reports, "*", SearchOption.AllDirectories));
            profiles = Query("SELECT UserID, ItemName, ItemValue FROM CIMSUserProfile");
        }

        public void Dispose()
        {
            // A child path is always longer than its parent, so deepest entries go first. The
            // Exists checks skip entries already removed with a deleted folder.
            foreach (string entry in Directory.GetFileSystemEntries(Reports, "*", SearchOption.AllDirectories)
                .Where(e => !files.Contains(e)).OrderByDescending(e => e.Length))
            {
                if (Directory.Exists(entry)) Directory.Delete(entry, true); else if (File.Exists(entry)) File.Delete(entry);
            }
            // The whole table is replaced, so any row a test added, changed or removed is undone.
            Execute("DELETE FROM CIMSUserProfile");
            foreach (DataRow row in profiles.Rows)
            {
                // ItemArray yields UserID, ItemName and ItemValue in SELECT order, which Execute
                // binds to @p0, @p1 and @p2.
                Execute("INSERT INTO CIMSUserProfile (UserID, ItemName, ItemValue) VALUES (@p0, @p1, @p2)", row.ItemArray);
            }
        }

        private static DataTable Query(string sql)
        {
            DbHelper db = new DbHelper();
            // No parameters: callers build any values into the SQL text.
            return db.ExecuteDataTable(sql, new System.Data.Common.DbParameter[0]);
        }

        private static void Execute(string sql, params object[] values)
        {
            DbHelper db = new DbHelper();
            // Each value becomes "@p" plus its index as a string parameter, so the SQL must name
            // its placeholders @p0, @p1 and so on in argument order.
            db.ExecuteNonQuery(sql, values.Select((v, i) => db.CreateParameter("@p" + i, DbType.String, v)).ToList());
        }

        private static string Text(object value)
        {
            // Expected cell text uses the invariant culture, so the assertions do not depend on
            // the test machine's culture.
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>The viewer's row of an account: its name, and the units and cost of its CPU rates in March 2026 from the data.</summary>
        private static string MarchCpuRow(string account, string name)
        {
            // Units and cost of one account for rates in rate group 1 starting 1 March 2026. The
            // account code is concatenated into the SQL, and callers pass fixed codes.
            DataRow row = Query(@"SELECT SUM(s.ResourceUnits), SUM(s.MoneyValue) FROM CIMSSummary s
JOIN CIMSRate r ON r.RateCode = s.RateCode AND r.RateTable = s.RateTable
WHERE s.AccountCode = '" + account + "' AND r.RateGroupID = 1 AND s.StartDate = '2026-03-01'").Rows[0];
            // The four cells the viewer is expected to render for the account: code, name, units
            // and cost.
            return string.Format("<tr><td>{0}</td><td>{1}</td><td>{2}</td><td>{3}</td></tr>", account, name, Text(row[0]), Text(row[1]));
        }

        private static string Match(string html, string pattern)
        {
            // Singleline lets '.' cross line breaks. A failed match gives "" for group 1, and
            // HtmlDecode turns entities such as &amp; back into characters.
            return HttpUtility.HtmlDecode(Regex.Match(html, pattern, RegexOptions.Singleline).Groups[1].Value);
        }

        /// <summary>The URL that the viewer's Publish link opens.</summary>
        private static string PublishUrl(string viewerHtml)
        {
            // The Publish link's script quotes its URL with &#39; entities; the lazy group stops
            // at the first closing one.
            return Match(viewerHtml, "window\\.open\\(&#39;(.*?)&#39;");
        }

        /// <summary>The value of the selected option of the drop-down list with that ID.</summary>
        private static string Selected(string html, string id)
        {
            // First isolates the whole select whose name ends in "$" plus the ID (the page
            // prefixes control names), then reads the selected option inside that block only.
            return Match(Match(html, "(<select name=\"[^\"]*\\$" + id + "\".*?</select>)"), "<option selected=\"selected\" value=\"([^\"]*)\"");
        }

        private static string InputValue(string html, string id)
        {
            // Same two-step lookup for an input element, reading its value attribute.
            return Match(Match(html, "(<input[^>]*name=\"[^\"]*\\$" + id + "\"[^>]*>)"), " value=\"([^\"]*)\"");
        }

        [Fact]
        public void ReportListsShowTheGroupsRememberExpandedFoldersOrSayThereAreNone()
        {
            // admin sees the unassigned reports group; jsmith does not, as checked below.
            SiteSession admin = SiteSession.LoggedOn("admin", "admin123");
            string html = admin.Get("reportlist.aspx");
            Assert.Contains(WebLabels.RunReports, html);
            Assert.Contains(">Invoices<", html);
            Assert.Contains(">" + WebLabels.UnassignedReports + "<", html);
            Assert.Contains(">Unassigned Summary<", html);
            Assert.DoesNotContain(SharedMessages.REPORTS_NOT_FOUND, html);
            // Folder node 0 (Invoices) starts collapsed.
            Assert.Contains("ReportTreeView_0\" style=\"display:none;", html);

            // Selecting a report with Invoices (node 0) expanded opens the report and remembers the folder.
            admin.Post("$ctl00$PagePlaceHolder$ReportTreeView", Values("ctl00_PagePlaceHolder_ReportTreeView_ExpandStates", "|0|"),
                Match(html, "&#39;(sel\\|[0-9_]+)&#39;\\)\">Account Summary<"));
            // The postback above sends expand state "|0|" and the "sel|…" argument taken from the
            // Account Summary link's script.
            Assert.EndsWith("/report.aspx", admin.Url.AbsolutePath);
            Assert.Contains("reportFile=R001.rdl", admin.Url.Query);
            // A later GET shows node 0 expanded, so the expand state outlives the request.
            Assert.Contains("ReportTreeView_0\" style=\"display:block;", admin.Get("reportlist.aspx"));

            SiteSession jsmith = SiteSession.LoggedOn("jsmith", "jsmith123");
            Assert.DoesNotContain(WebLabels.UnassignedReports, jsmith.Get("reportlist.aspx"));
            html = jsmith.Get("reportlist.aspx?type=spreadsheets");
            Assert.Contains(WebLabels.RunSpreadsheets, html);
            Assert.Contains(">Rate Spreadsheet<", html);
            // Removing the USERS links to report groups 3, 4 and 6 leaves jsmith no spreadsheets.
            // The finally block restores them, and ON CONFLICT DO NOTHING keeps the restore from
            // failing if a row is already there.
            Execute("DELETE FROM CIMSUserGroupReportGroup WHERE GroupID = 'USERS' AND ReportGroupID IN (3, 4, 6)");
            try
            {
                Assert.Contains(SharedMessages.SPREADSHEETS_NOT_FOUND, jsmith.Get("reportlist.aspx?type=spreadsheets"));
            }
            finally
            {
                Execute("INSERT INTO CIMSUserGroupReportGroup (GroupID, ReportGroupID) VALUES ('USERS', 3), ('USERS', 4), ('USERS', 6) ON CONFLICT DO NOTHING");
            }
        }

        [Fact]
        public void ReportPageRefusesMissingValuesAndTheViewerShowsTheRowsOfTheInput()
        {
            SiteSession session = SiteSession.LoggedOn("jsmith", "jsmith123");
            session.Get(R001 + "&mainList=true");
            foreach (string control in new[] { "AccountPrefix$ParameterTextBox", "UsageFrom$ParameterDatePopup$DateTextBox", "MinimumUnits$ParameterTextBox", "IncludeStorage$ParameterDropDown" })
            {
                Assert.NotNull(session.FindName(control));
            }
            // A blank MinimumUnits is refused with a message that names the parameter.
            Assert.Contains(string.Format(WebLabels.ParameterValueNotFound, "MinimumUnits"), session.Post("SubmitButton", Values("MinimumUnits$ParameterTextBox", "")));

            string html = session.Post("SubmitButton", Values("AccountPrefix$ParameterTextBox", "10", "UsageFrom$ParameterDatePopup$DateTextBox", "2026-03-01",
                "UsageTo$ParameterDatePopup$DateTextBox", "2026-03-31", "MinimumUnits$ParameterTextBox", "2000", "IncludeStorage$ParameterDropDown", "False"));
            Assert.Contains(string.Format(WebLabels.ReportViewerTitle, "Account Summary"), html);
            // Expected rows come from the database, so the check holds whatever the seeded numbers
            // are.
            Assert.Contains(MarchCpuRow("101000001", "General Ledger"), html);
            Assert.Contains(MarchCpuRow("101000002", "Payroll"), html);
            Assert.DoesNotContain("102000001", html); // fewer units than the minimum
            Assert.DoesNotContain("201000001", html); // another account prefix

            // Following ReturnLink leads back to the parameter form.
            session.Get(Match(html, "id=\"ReturnLink\" href=\"([^\"]*)\""));
            Assert.NotNull(session.FindName("AccountPrefix$ParameterTextBox"));

            // A multi-valued text parameter is asked for; the server URL parameter is the site's, whatever the query holds.
            File.WriteAllText(Path.Combine(Reports, "custom", "Codes.rdl"), File.ReadAllText(Path.Combine(Reports, "R002.rdl")).Replace("</ReportParameters>",
                "<ReportParameter Name=\"ServerUrl\"><DataType>String</DataType><Prompt>ServerUrl</Prompt><Hidden>true</Hidden></ReportParameter>" +
                "<ReportParameter Name=\"Codes\"><DataType>String</DataType><Prompt>Codes</Prompt><MultiValue>true</MultiValue></ReportParameter></ReportParameters>"));
            // Codes.rdl, written just above as a copy of R002 with a hidden ServerUrl and a
            // multi-valued Codes parameter, sits in the custom folder, so Dispose deletes it.
            session.Get("report.aspx?reportFile=Codes.rdl&reportName=Codes");
            Assert.NotNull(session.FindName("Codes$ParameterTextBox"));
            // The query supplies only Codes=1/2, yet ServerUrl renders as the site's own URL.
            Assert.Contains("<p>ServerUrl: " + TestEnvironment.SiteUrl + "</p>", session.Get("report.aspx?reportFile=Codes.rdl&Codes=1/2"));
        }

        [Fact]
        public void ReportWithoutVisibleParametersGoesStraightToTheViewerAndDrillDownHasNoMenu()
        {
            SiteSession session = SiteSession.LoggedOn("admin", "admin123");
            // R002 has no visible parameters, so this GET already returns the viewer.
            string html = session.Get(R002 + "&mainList=true");
            // Total cost over all rows in rate group 1, with no account filter.
            object cpu = Query("SELECT SUM(MoneyValue) FROM CIMSSummary s JOIN CIMSRate r ON r.RateCode = s.RateCode AND r.RateTable = s.RateTable WHERE r.RateGroupID = 1").Rows[0][0];
            Assert.Contains("<td>CPU</td>", html);
            Assert.Contains("<td>" + Text(cpu) + "</td>", html);
            // With mainList the ReturnLink goes to the report list; without it, it closes the
            // window.
            Assert.Matches("id=\"ReturnLink\" href=\"[^\"]*reportlist.aspx\"", html);
            Assert.Matches("id=\"ReturnLink\" href=\"javascript:window.close\\(\\);\">" + WebLabels.CloseText + "<", session.Get(R002));
            // %26 in the name decodes to "&" and is rendered as &amp;. A returnUrl on another host
            // is ignored.
            html = session.Get(R002.Replace("Unassigned+Summary", "R%26D+Costs") + "&mainList=true&returnUrl=http://example.com/");
            Assert.Matches("id=\"ReturnLink\" href=\"[^\"]*reportlist.aspx\"", html); // a return address on another site is not offered
            Assert.Contains(">R&amp;D Costs</span>", html);
            Assert.Contains("id=\"ReportViewer1\"", session.Get("reportviewer.aspx")); // opened without a report

            // drill=true drops the main menu and turns the button into a Close that shuts the
            // window.
            html = session.Get(R001 + "&drill=true");
            Assert.DoesNotContain("ctl00_MainMenu", html);
            Assert.Matches("value=\"" + WebLabels.CloseText + "\" onclick=\"javascript:window.close\\(\\);", html);
            Assert.Contains("ctl00_MainMenu", session.Get(R001));
            // On the normal page, Cancel returns to the report list.
            session.Post("CancelButton");
            Assert.EndsWith("/reportlist.aspx", session.Url.AbsolutePath);
        }

        [Fact]
        public void SpreadsheetOpensInExcelWhenAsked()
        {
            SiteSession session = SiteSession.LoggedOn("jsmith", "jsmith123");
            string url = "report.aspx?reportId=2&reportFile=S001.rdl&reportName=Rate+Spreadsheet&type=spreadsheets&UsageYear=2026&RateCategory=2&Rates=DISKGB,TAPEGB";
            // The Accept header asks for Excel. The same URL without it, below, returns HTML.
            string xls = session.Get(url, "application/vnd.ms-excel, */*");
            Assert.StartsWith("application/vnd.ms-excel", session.ContentType);
            // Only the DISKGB units of accounts starting with 10 are expected.
            Assert.Contains(">" + Text(Query("SELECT SUM(ResourceUnits) FROM CIMSSummary WHERE RateCode = 'DISKGB' AND AccountCode LIKE '10%'").Rows[0][0]) + "<", xls); // jsmith's accounts
            Assert.Contains(">TAPEGB<", xls);
            // Rates limits the rows to DISKGB and TAPEGB, so other rate codes are absent.
            Assert.DoesNotContain("DISKIO", xls);
            Assert.DoesNotContain("CPUHRS", xls);
            Assert.Contains("<td>TAPEGB</td>", session.Get(url));
            Assert.StartsWith("text/html", session.ContentType);
        }

        [Fact]
        public void PublishToEveryLocationThenListOpenAndDownload()
        {
            SiteSession admin = SiteSession.LoggedOn("admin", "admin123");
            // Opens the Publish page through the link in the viewer of R001March.
            admin.Get(PublishUrl(admin.Get(R001March)));
            Assert.Contains(string.Format(WebLabels.PublishReport, "Account Summary"), admin.Html);
            // Every publish uses the third option of the period list; its value becomes a folder
            // name.
            string period = Regex.Matches(Match(admin.Html, "(<select name=\"DDListReportPeriod\".*?</select>)"), "value=\"(\\d+)\"")[2].Groups[1].Value;
            // Arguments are format, location value and the replace box, where "on" ticks it and
            // null leaves it unticked.
            Func<string, string, string, string> publish = (format, location, replace) => admin.Post("SubmitButton",
                Values("FileFormatDropdown", format, "DDListLocation", location, "DDListReportPeriod", period, "ChkReplaceReport", replace));
            // A successful publish answers with a script that closes the window.
            Assert.Contains("window.close()", publish("rdl", "admin", null));
            string rdl = Path.Combine(Saved, "user", "admin", period, "Account Summary.rdl");
            // The published definition keeps the prefix 10 from R001March.
            Assert.Contains("<Value>10</Value>", File.ReadAllText(rdl));
            // Publishing the same file again without replace is refused; after the file is
            // overwritten with "old", replace "on" writes the definition back.
            Assert.Contains(WebLabels.ReportFileExistsMsg, publish("rdl", "admin", null));
            File.WriteAllText(rdl, "old");
            publish("rdl", "admin", "on");
            Assert.Contains("<Value>10</Value>", File.ReadAllText(rdl));
            // Each target is location, format and location value; null for global adds no owner
            // folder to the path.
            foreach (string[] target in new[] { new[] { "global", "pdf", null }, new[] { "group", "xls", "USERS" }, new[] { "account", "pdf", "10" } })
            {
                // Changing LocationDropdown posts back first, so the form reloads for that
                // location before publishing.
                admin.Post("$LocationDropdown", Values("LocationDropdown", target[0]));
                publish(target[1], target[2], null);
                Assert.True(File.Exists(Path.Combine(Saved, target[0], target[2] ?? "", period, "Account Summary." + target[1])), target[0]);
            }
            SiteSession jsmith = SiteSession.LoggedOn("jsmith", "jsmith123");
            jsmith.Get(PublishUrl(jsmith.Get(R001March)));
            // jsmith is not offered global, and with no location value his copy lands in
            // user/jsmith.
            Assert.DoesNotContain("value=\"global\"", jsmith.Html);
            jsmith.Post("SubmitButton", Values("FileFormatDropdown", "pdf", "DDListReportPeriod", period));
            Assert.True(File.Exists(Path.Combine(Saved, "user", "jsmith", period, "Account Summary.pdf")));

            // The published list, with the locations it shows remembered.
            string html = admin.Get("PublishedList.aspx");
            // open runs admin's published rdl; pdf downloads the global copy.
            string open = Match(html, "href=\"([^\"]*published=true)\"");
            string pdf = Match(html, "href=\"([^\"]*path=global%2f[^\"]*)\"");
            // Slashes appear as %2f and spaces as +.
            Assert.Contains("reportFile=user%2fadmin%2f" + period + "%2fAccount+Summary.rdl", open);
            Assert.Contains("path=global%2f" + period + "%2fAccount+Summary.pdf", html);
            Assert.Contains("path=group%2fUSERS%2f" + period + "%2fAccount+Summary.xls", html);
            Assert.Contains("path=user%2fjsmith%2f", html);
            try
            {
                // Unticking GlobalCheckBox hides global copies at once and on a fresh GET, so the
                // choice is stored. The finally block ticks it again.
                Assert.DoesNotContain("path=global%2f", admin.Post("$GlobalCheckBox", Values("GlobalCheckBox", null)));
                html = admin.Get("PublishedList.aspx");
                Assert.DoesNotContain("path=global%2f", html);
                Assert.Contains("path=account%2f10%2f", html);
            }
            finally
            {
                Assert.Contains("path=global%2f", admin.Post("$GlobalCheckBox", Values("GlobalCheckBox", "on")));
            }
            // jsmith never sees admin's user folder.
            Assert.DoesNotContain("user%2fadmin", jsmith.Get("PublishedList.aspx"));

            // Opening the published definition runs it with its published values, not the user's last ones; another user may not open it.
            admin.Get(R001);
            // admin's last run uses prefix 20 and May, so the published copy's March rows below
            // show that its stored values win.
            admin.Post("SubmitButton", Values("AccountPrefix$ParameterTextBox", "20", "UsageFrom$ParameterDatePopup$DateTextBox", "2026-05-01",
                "UsageTo$ParameterDatePopup$DateTextBox", "2026-05-31", "MinimumUnits$ParameterTextBox", "0", "IncludeStorage$ParameterDropDown", "True"));
            html = admin.Get(open);
            // The reportFile of the viewer's Publish link is the server path of the published
            // definition, with backslashes.
            string ran = HttpUtility.ParseQueryString(new Uri(admin.Url, PublishUrl(html)).Query)["reportFile"];
            Assert.EndsWith("user\\admin\\" + period + "\\Account Summary.rdl", ran);
            Assert.Contains(MarchCpuRow("101000002", "Payroll"), html);
            Assert.DoesNotContain("<td>201000001</td>", html);
            // jsmith may not open admin's copy, whether directly or through paths that climb out
            // of his own or the group folder with "..".
            html = jsmith.Get(open);
            Assert.Contains(WebLabels.ReportAccessHeading, html);
            Assert.Contains(SharedMessages.REPORT_ACCESS_ERROR, html);
            foreach (string other in new[] { "user%2fjsmith%2f..%2fadmin", "group%2fUSERS%2f..%2f..%2fuser%2fadmin" })
            {
                Assert.Contains(SharedMessages.REPORT_ACCESS_ERROR, jsmith.Get(open.Replace("user%2fadmin", other)));
            }
            // A direct report.aspx on that path does not render the viewer for jsmith.
            Assert.DoesNotContain("id=\"ReportViewer1\"", jsmith.Get("report.aspx?reportFile=" + HttpUtility.UrlEncode(ran.Replace('\\', '/'))));
            // A download path climbing with "../.." does not return a report definition.
            Assert.DoesNotContain("<Report", jsmith.Get("reportdownload.aspx?type=reports&path=../../R001.rdl"));
            jsmith.Get("Publish.aspx?type=reports&reportFile=R001.rdl&reportName=Mine"); // no controlId: the report of the address
            Assert.Contains(string.Format(WebLabels.PublishReport, "Mine"), jsmith.Html);

            // jsmith may download the global pdf and the group xls, each with its own content
            // type.
            jsmith.Get(pdf);
            Assert.Equal("application/pdf", jsmith.ContentType);
            Assert.StartsWith("%PDF", jsmith.Html);
            jsmith.Get("reportdownload.aspx?type=reports&path=group/USERS/" + period + "/Account%20Summary.xls");
            Assert.Equal("application/xls", jsmith.ContentType);
            Assert.Contains("Workbook", jsmith.Html);
        }

        [Fact]
        public void FavouritesAreTickedSavedAndListedWithTheirPublishedCopies()
        {
            // Published copies of Account Summary: one that jsmith may see, and admin's own.
            Directory.CreateDirectory(Path.Combine(Saved, "global", "202611"));
            // Fixed period folder 202611; the file and its folder are new, so Dispose removes
            // them.
            File.WriteAllText(Path.Combine(Saved, "global", "202611", "Account Summary.pdf"), "%PDF-1.4");
            Directory.CreateDirectory(Path.Combine(Saved, "user", "admin", "202611"));
            // admin's own copy must stay hidden from jsmith on the favourites page.
            File.Copy(Path.Combine(Reports, "R001.rdl"), Path.Combine(Saved, "user", "admin", "202611", "Account Summary.rdl"));
            SiteSession session = SiteSession.LoggedOn("jsmith", "jsmith123");
            try
            {
                string html = session.Get("FavoritesList.aspx");
                Assert.Contains(WebLabels.ManageFavoriteReports, html);
                // Match returns "" when nothing matches, so NotEqual proves the checkbox was
                // found.
                string box = Match(html, "name=\"([^\"]+)\" type=\"checkbox\" /><a[^>]*>Account Summary<");
                Assert.NotEqual("", box);
                session.Post("SubmitButton", Values(box, "on"));
                // Reloading the list shows the box ticked, so the favourite was saved.
                Assert.Matches("name=\"" + box + "\" type=\"checkbox\" checked", session.Get("FavoritesList.aspx"));

                html = session.Get("favorites.aspx");
                Assert.Contains(WebLabels.FavoriteReports, html);
                // The favourites page offers a run link for R001 and the global published copy.
                Assert.Matches("href=\"report.aspx\\?reportId=1&amp;reportFile=R001.rdl[^\"]*\"[^>]*>" + WebLabels.RunReport + "<", html);
                Assert.Contains("path=global%2f202611%2fAccount+Summary.pdf", html);
                Assert.DoesNotContain("user%2fadmin", html);

                // The list is reloaded so the postback carries a fresh form; posting the box as
                // null unticks it and removes the favourite.
                session.Get("FavoritesList.aspx");
                session.Post("SubmitButton", Values(box, null));
                Assert.DoesNotContain("R001.rdl", session.Get("favorites.aspx"));
            }
            finally
            {
                // Clears jsmith's favourites even if an assertion failed halfway.
                Execute("DELETE FROM CIMSReportFavorite WHERE UserID = 'jsmith'");
            }
        }

        [Fact]
        public void CustomReportIsCreatedShownRunUpdatedAndDeleted()
        {
            // Eight hex characters of a new Guid keep the name unique between runs.
            string name = "Test " + Guid.NewGuid().ToString("N").Substring(0, 8);
            SiteSession session = SiteSession.LoggedOn("admin", "admin123");
            try
            {
                Assert.Contains(WebLabels.CreateReports, session.Get("CreateReport.aspx"));
                // An empty form with 12 second-rate decimals draws the name, first-rate and
                // decimal-places messages together.
                string html = session.Post("SubmitButton", Values("RateCode2Decimals", "12"));
                Assert.Contains(WebLabels.RequiredReportName, html);
                Assert.Contains(WebLabels.RequiredRateCode1, html);
                Assert.Contains(WebLabels.DecimalPlacesMSG, html);

                // A blank decimal count for the second rate is accepted.
                html = session.Post("SubmitButton", Values("ReportNameTextBox", name, "RateCode1List", "CPUHRS", "RateCode1Decimals", "1",
                    "RateCode2List", "DISKGB", "RateCode2Decimals", ""));
                Assert.Contains(string.Format(WebLabels.ReportCreated, name), html);
                DataRow report = Query("SELECT r.ReportID, r.ReportFile, g.ReportGroupID FROM CIMSReport r JOIN CIMSReportToReportGroup g ON g.ReportID = r.ReportID WHERE r.ReportName = '" + name + "'").Rows[0];
                Assert.Equal(2, Convert.ToInt32(report[2]));
                // Custom report files live in the custom folder under the stored file name.
                string file = Path.Combine(Reports, "custom", (string)report[1]);
                Assert.Contains("<Value>CPUHRS</Value>", File.ReadAllText(file));
                // A new session finds the report in its list.
                Assert.Contains(">" + name + "<", SiteSession.LoggedOn("admin", "admin123").Get("reportlist.aspx"));

                // Run it: the viewer shows the chosen rates, each with its decimal places.
                session.Post("RunButton");
                // The post above runs the report; this one submits the date range to the viewer.
                html = session.Post("SubmitButton", Values("DatePopupStart$DateTextBox", "2026-03-01", "DatePopupEnd$DateTextBox", "2026-03-31"));
                // Expected units are rounded as chosen: CPUHRS to 1 place, and DISKGB, left blank,
                // to 2.
                foreach (DataRow row in Query(@"SELECT RateCode, ROUND(SUM(ResourceUnits), CASE RateCode WHEN 'CPUHRS' THEN 1 ELSE 2 END) FROM CIMSSummary
WHERE StartDate = '2026-03-01' AND RateCode IN ('CPUHRS', 'DISKGB') GROUP BY RateCode").Rows)
                {
                    // Regex.Escape keeps the decimal point from matching any character.
                    Assert.Matches("<tr><td>" + row[0] + "</td><td>[^<]*</td><td>" + Regex.Escape(Text(row[1])) + "</td></tr>", html);
                }
                Assert.DoesNotContain("<td>MEMGBH</td>", html);

                // Chosen again, it shows its values; then it is updated and deleted.
                session.Get("CreateReport.aspx");
                // Choosing the report in the drop-down posts back and fills the form with its
                // saved values.
                html = session.Post("$ReportsDropdownlist", Values("ReportsDropdownlist", Text(report[0])));
                Assert.Equal(name, InputValue(html, "ReportNameTextBox"));
                Assert.Equal("CPUHRS", Selected(html, "RateCode1List"));
                Assert.Equal("DISKGB", Selected(html, "RateCode2List"));
                Assert.Equal("1", InputValue(html, "RateCode1Decimals"));
                Assert.Equal(WebLabels.Update, InputValue(html, "SubmitButton"));
                // The hidden file name is changed to climb with "../", yet the update rewrites the
                // file in the custom folder.
                Assert.Contains(string.Format(WebLabels.ReportUpdated, name), session.Post("SubmitButton", Values("RateCode2List", "MEMGBH",
                    "ReportFileNameHidden", "../" + report[1]))); // the report's file stays in the custom reports
                Assert.Contains("<Value>MEMGBH</Value>", File.ReadAllText(file));

                session.Get("CreateReport.aspx");
                session.Post("$ReportsDropdownlist", Values("ReportsDropdownlist", Text(report[0])));
                // Deleting removes both the file and the CIMSReport row.
                Assert.Contains(string.Format(WebLabels.ReportDeleted, name), session.Post("DeleteButton"));
                Assert.False(File.Exists(file));
                Assert.Equal(0, Query("SELECT ReportID FROM CIMSReport WHERE ReportName = '" + name + "'").Rows.Count);
            }
            finally
            {
                // Removes the row by name if an earlier step failed; the file itself goes in
                // Dispose.
                Execute("DELETE FROM CIMSReport WHERE ReportName = '" + name + "'");
            }
        }
    }
}
