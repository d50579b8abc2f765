/*
 * Exercises the DataCollection queries against the seeded test database. They cover calendar
 * periods and fiscal years, and client lists and account code structures filtered through the
 * user's groups. They also cover user lookup by password, custom reports with their groups and
 * favorites, and the rate, identifier and load-tracking lists. The Column helpers compare trimmed
 * text, so padded codes match plain literals. The favorites test also puts back the favorites it
 * clears.
 */
using System;
using System.Data;
using System.Linq;
using IBM.TUAM.Data;
using Xunit;

namespace IBM.TUAM.Tests
{
    /// <summary>
    /// DataCollection's rules on the test database (data.sql). Tests that write remove what they add.
    /// </summary>
    public class DataCollectionTests
    {
        public DataCollectionTests()
        {
            TestEnvironment.UseRegistry();
        }

        /// <summary>
        /// Turns the table into its row array and reuses the row overload.
        /// </summary>
        private static string[] Column(DataTable table, string column)
        {
            return Column(table.Select(), column);
        }

        private static string[] Column(DataRow[] rows, string column)
        {
            // Each value goes through ToString and Trim, so DBNull becomes an empty string and
            // padded codes compare equal to unpadded literals.
            return rows.Select(row => row[column].ToString().Trim()).ToArray();
        }

        [Fact]
        public void PeriodsAroundTodayComeLatestFirst()
        {
            // With these arguments the table is expected to hold one period after the current one,
            // then the current one, then two earlier ones, newest first.
            DataTable periods = DataCollection.SelectPeriods(4, 1);
            DataRow current = DataCollection.CurrentPeriod().Rows.Cast<DataRow>().Single();
            DataRow previous = DataCollection.PreviousPeriod().Rows.Cast<DataRow>().Single();

            Assert.Equal(4, periods.Rows.Count);
            Assert.Equal(current["PeriodBeginDate"], periods.Rows[1]["PeriodBeginDate"]);
            Assert.Equal(previous["PeriodBeginDate"], periods.Rows[2]["PeriodBeginDate"]);
            // Each row's end date plus one day must equal the begin date of the row above it, so
            // the periods are contiguous and descending; a period ending March 31 must be followed
            // above by one beginning April 1.
            for (int i = 1; i < 4; i++)
            {
                Assert.Equal(((DateTime)periods.Rows[i]["PeriodEndDate"]).AddDays(1), periods.Rows[i - 1]["PeriodBeginDate"]);
            }
            Assert.InRange(DateTime.Today, (DateTime)current["PeriodBeginDate"], (DateTime)current["PeriodEndDate"]);
        }

        [Fact]
        public void YearsAndPeriodsOfTheCalendar()
        {
            int year = DateTime.Today.Year;
            DataTable fiscalYear = DataCollection.FiscalYear();
            DataTable previousYear = DataCollection.PreviousFiscalYear();
            // The current year is expected to hold twelve periods from January 1 to December 31;
            // the previous year is checked only at its two ends.
            Assert.Equal(12, fiscalYear.Rows.Count);
            Assert.Equal(new DateTime(year, 1, 1), fiscalYear.Rows[0]["PeriodBeginDate"]);
            Assert.Equal(new DateTime(year, 12, 31), fiscalYear.Rows[11]["PeriodEndDate"]);
            Assert.Equal(new DateTime(year - 1, 1, 1), previousYear.Rows[0]["PeriodBeginDate"]);
            Assert.Equal(new DateTime(year - 1, 12, 31), previousYear.Rows[previousYear.Rows.Count - 1]["PeriodEndDate"]);
            Assert.True(DataCollection.FiscalYear2Date().Rows.Count > 1);

            // 2026 is a year the test calendar holds; asking for period 13 gives an empty table,
            // not an error.
            Assert.Equal(Enumerable.Range(1, 12).Select(p => p.ToString()), Column(DataCollection.SelectPeriods(2026), "Period"));
            Assert.Equal(new DateTime(2026, 2, 28), DataCollection.GetPeriod(2026, 2).Rows[0]["PeriodEndDate"]);
            Assert.Empty(DataCollection.GetPeriod(2026, 13).Rows);

            // Years come back newest first and include years after the current one.
            string[] years = Column(DataCollection.CalendarYears(), "Year");
            Assert.Equal(new[] { "2028", "2027", "2026", "2025", "2024", "2023" }, years);
        }

        [Fact]
        public void ClientListsHoldTheAccountsOfTheUsersGroups()
        {
            // The user ID matches regardless of case and surrounding spaces; the groups of jsmith
            // reach only the six accounts whose codes start with 10, while admin's reach twelve.
            string[] jsmith = Column(DataCollection.GetClientListForUser(" JSmith "), "AccountCode");
            Assert.Equal(6, jsmith.Length);
            Assert.All(jsmith, code => Assert.StartsWith("10", code));
            Assert.Equal(12, DataCollection.GetClientListForUser("admin").Rows.Count);

            // The second argument limits the list by code length: at 2, admin gets the two
            // division codes; at 5, jsmith gets codes of length 2 and 5 together.
            DataTable divisions = DataCollection.GetClientListForUser("admin", 2);
            Assert.Equal(new[] { "10", "20" }, Column(divisions, "AccountCode"));
            Assert.Equal(new[] { "Finance", "Engineering" }, Column(divisions, "AccountName"));
            Assert.Equal(new[] { "10", "10100", "10200" }, Column(DataCollection.GetClientListForUser("jsmith", 5), "AccountCode"));
            // An unknown user gets an empty table, not an error.
            Assert.Empty(DataCollection.GetClientListForUser("nobody").Rows);
        }

        [Fact]
        public void AccountCodeStructuresAreThoseOfTheUsersGroups()
        {
            // Structures come from the user's groups, sorted by name; asking for a structure
            // outside the user's groups returns no levels.
            Assert.Equal(new[] { "STANDARD" }, Column(DataCollection.GetAccountCodeStructures("jsmith"), "AccountStructureName"));
            Assert.Equal(new[] { "DIVISION", "STANDARD" }, Column(DataCollection.GetAccountCodeStructures("admin"), "AccountStructureName"));

            DataTable levels = DataCollection.SelectAccountCodeStructure("STANDARD", "JSMITH");
            // AccountLength is cumulative: a level-1 code is 2 characters, a level-2 code 5 and a
            // level-3 code 9.
            Assert.Equal(new[] { "1", "2", "3" }, Column(levels, "AccountLevel"));
            Assert.Equal(new[] { "2", "5", "9" }, Column(levels, "AccountLength"));
            Assert.Equal("Division", levels.Rows[0]["AccountDescription"]);
            Assert.Equal(2, DataCollection.SelectAccountCodeStructure("DIVISION", "admin").Rows.Count);
            Assert.Empty(DataCollection.SelectAccountCodeStructure("DIVISION", "jsmith").Rows);
        }

        [Fact]
        public void UsersAreFoundWithTheRightPasswordOnly()
        {
            // The user ID is matched regardless of case and spaces, but the password is
            // case-sensitive, and another user's password finds nothing; the one-argument overload
            // looks a user up by ID alone.
            DataTable admin = DataCollection.GetUserDataTable(" Admin ", "admin123");
            Assert.Equal("Ann Admin", admin.Rows.Cast<DataRow>().Single()["UserFullName"]);
            Assert.Equal("9", admin.Rows[0]["AllowFinModeler"]);
            Assert.Empty(DataCollection.GetUserDataTable("admin", "Admin123").Rows);
            Assert.Empty(DataCollection.GetUserDataTable("admin", "jsmith123").Rows);
            Assert.Equal("John Smith", DataCollection.GetUserDataTable("JSMITH").Rows[0]["UserFullName"]);
        }

        [Fact]
        public void CustomReportsAreAddedGroupedAndRemoved()
        {
            // The random suffix keeps the name unique across runs, so a leftover report cannot
            // collide with this one.
            string name = "Test " + Guid.NewGuid().ToString("N");
            int id = DataCollection.AddReport(name, "RT9999.rdl", "test", "RTMPR001.rdl", "jsmith");
            try
            {
                // AddReport returns the new report's ID, expected above 3 here.
                Assert.True(id > 3);
                // A name that differs only in case is refused with -1, so report names are unique
                // regardless of case.
                Assert.Equal(-1, DataCollection.AddReport(name.ToUpperInvariant(), "RT9998.rdl", "", "RTMPR001.rdl", "admin"));
                // Template reports are listed for the user who created them, so admin does not see
                // this one.
                Assert.Contains(id.ToString(), Column(DataCollection.SelectTemplateReports("JSmith"), "ReportID"));
                Assert.DoesNotContain(id.ToString(), Column(DataCollection.SelectTemplateReports("admin"), "ReportID"));

                // Adding the report to the same group twice must still leave a single row for it.
                DataCollection.AddReportToGroup(id, 2);
                DataCollection.AddReportToGroup(id, 2);
                DataRow[] rows = DataCollection.SelectReports("USERS").Tables["Reports"].Select("ReportID=" + id);
                Assert.Equal(2, rows.Single()["ReportGroupID"]);
                Assert.Equal("jsmith", rows[0]["UserID"]);

                DataCollection.UpdateReport(id, name + "b", "RT9999.rdl", "changed", "RTMPC001.rdl");
                DataRow report = DataCollection.SelectReport(id);
                Assert.Equal(name + "b", report["ReportName"]);
                Assert.Equal("RTMPC001.rdl", report["ReportTemplateFile"]);

                DataCollection.RemoveReportFromGroup(id, 2);
                rows = DataCollection.SelectReports("USERS").Tables["Reports"].Select("ReportID=" + id);
                // After removal from the group the report is still listed, with a null group ID.
                Assert.Equal(DBNull.Value, rows.Single()["ReportGroupID"]);
            }
            finally
            {
                // The report is removed even when an assertion fails; afterwards SelectReport
                // returns null for the ID.
                DataCollection.RemoveReport(id);
            }
            Assert.Null(DataCollection.SelectReport(id));
        }

        [Fact]
        public void ReportTreeHoldsTheGroupsOfTheUserGroup()
        {
            DataSet reports = DataCollection.SelectReports("USERS");
            // Child groups of group 1 come ordered by Sequence; a report outside every group shows
            // a null group ID, and a user group without report groups gives an empty group table.
            Assert.Equal(new[] { "5", "2" }, Column(reports.Tables["ReportGroup"].Select("ParentID=1", "Sequence"), "ReportGroupID"));
            Assert.Equal("R001.rdl", reports.Tables["Reports"].Select("ReportGroupID=5").Single()["ReportFile"]);
            Assert.Equal("R002.rdl", reports.Tables["Reports"].Select("ReportGroupID IS NULL").Single()["ReportFile"]);
            Assert.Empty(DataCollection.SelectReports("NOGROUP").Tables["ReportGroup"].Rows);
        }

        [Fact]
        public void FavoritesAreRelatedToTheirReports()
        {
            int id = DataCollection.AddReport("Test " + Guid.NewGuid().ToString("N"), "RT9999.rdl", "", "RTMPR001.rdl", "jsmith");
            // The user's favorites in group 3 are captured first, because ClearReportFavorites
            // below deletes them all and the finally block adds them back.
            DataRow[] spreadsheets = DataCollection.SelectReportsWithFavorites("jsmith", "USERS").Tables["Favorites"].Select("ReportGroupName='spreadsheets'");
            try
            {
                DataCollection.AddReportToGroup(id, 2);
                // The same favorite added with different case and a trailing space must not be
                // duplicated: only one row per favorite group remains.
                DataCollection.AddReportFavorite("JSmith ", 1, id);
                DataCollection.AddReportFavorite("jsmith", 1, id);
                DataCollection.AddReportFavorite("jsmith", 3, id);
                DataSet reports = DataCollection.SelectReportsWithFavorites("jsmith", "USERS");
                DataRow report = reports.Tables["Reports"].Select("ReportID=" + id).Single();
                // GetChildRows needs the data set to relate Reports to Favorites through a
                // relation named Favorites.
                Assert.Equal(new[] { "reports", "spreadsheets" }, report.GetChildRows("Favorites").Select(f => f["ReportGroupName"].ToString()).OrderBy(n => n));
                // Favorites belong to one user, so admin sees none for this report.
                Assert.Empty(DataCollection.SelectReportsWithFavorites("admin", "ADMIN").Tables["Favorites"].Select("ReportID=" + id));

                DataCollection.ClearReportFavorites("jsmith", 3);
                reports = DataCollection.SelectReportsWithFavorites("jsmith", "USERS");
                Assert.Equal("reports", reports.Tables["Favorites"].Select("ReportID=" + id).Single()["ReportGroupName"]);
            }
            finally
            {
                DataCollection.RemoveReport(id);
                foreach (DataRow favorite in spreadsheets)
                {
                    DataCollection.AddReportFavorite("jsmith", 3, (int)favorite["ReportID"]);
                }
            }
            // Removing the report also removes its favorites.
            Assert.Empty(DataCollection.SelectReportsWithFavorites("jsmith", "USERS").Tables["Favorites"].Select("ReportID=" + id));
        }

        [Fact]
        public void RateAndIdentifierListsHaveTheColumnsThePagesFill()
        {
            DataTable rates = DataCollection.SelectRateCodesWithIdentifiers("STANDARD");
            // Column names are lower-cased before comparing, so the check does not depend on the
            // case the database returns.
            Assert.Equal(new[] { "ratecode", "description", "identifiercount" }, rates.Columns.Cast<DataColumn>().Select(c => c.ColumnName.ToLowerInvariant()));
            Assert.Equal(6, rates.Rows.Count);

            // Identifiers can be selected by rate code or by rate group number; they are sorted
            // here because their order is not part of the check.
            Assert.Equal(new[] { "1", "2", "3" }, Column(DataCollection.SelectIdentifiers("CPUHRS"), "IdentNumber").OrderBy(n => n));
            Assert.Equal(new[] { "1", "4", "5" }, Column(DataCollection.SelectIdentifiers(2), "IdentNumber").OrderBy(n => n));
            Assert.Equal(new[] { "CPUHRS", "CPUIO", "MEMGBH" }, Column(DataCollection.SelectUsedRates(1), "RateCode"));
            Assert.Equal(new[] { "1", "2" }, Column(DataCollection.SelectUsedRateGroups(), "RateGroupID"));

            // Loads are limited to those ending on or before the given date, with the first row
            // ending on that date; DateTime.MaxValue lifts the limit, adding two more loads.
            DataTable loads = DataCollection.SelectDetailLoadTracking(new DateTime(2026, 10, 31));
            Assert.Equal(20, loads.Rows.Count);
            Assert.Equal(new DateTime(2026, 10, 31), loads.Rows[0]["EndDate"]);
            Assert.Equal(22, DataCollection.SelectDetailLoadTracking(DateTime.MaxValue).Rows.Count);
        }
    }
}
