using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace IBM.TUAM.Data
{
    /// <summary>
    /// The queries of the web reporting site on the reporting data source.
    /// User ids compare case-insensitively on trimmed values.
    /// </summary>
    public static class DataCollection
    {
        private const string PeriodColumns = "SELECT Year, Period, PeriodBeginDate, PeriodEndDate FROM CIMSCalendar ";

        private const string CurrentYear = "(SELECT Year FROM CIMSCalendar WHERE @today BETWEEN PeriodBeginDate AND PeriodEndDate)";

        private const string UserGroups = "SELECT GroupID FROM CIMSUserToUserGroup WHERE UPPER(TRIM(UserID)) = UPPER(TRIM(@userId))";

        private const string VisibleClients = @"SELECT c.AccountCode, c.AccountName
FROM CIMSClient c
WHERE EXISTS (SELECT 1 FROM CIMSUserGroupAccount a
    WHERE a.GroupID IN (" + UserGroups + @")
    AND SUBSTRING(c.AccountCode, 1, LENGTH(a.AccountCode)) = a.AccountCode)";

        #region Calendar

        /// <summary>
        /// The count periods that end periodsAhead periods after the current one, latest first.
        /// </summary>
        public static DataTable SelectPeriods(int count, int periodsAhead)
        {
            string sql = @"WITH numbered AS (
    SELECT Year, Period, PeriodBeginDate, PeriodEndDate, ROW_NUMBER() OVER (ORDER BY Year, Period) AS n FROM CIMSCalendar),
today_period AS (SELECT n FROM numbered WHERE @today BETWEEN PeriodBeginDate AND PeriodEndDate)
SELECT p.Year, p.Period, p.PeriodBeginDate, p.PeriodEndDate
FROM numbered p, today_period c
WHERE p.n <= c.n + @ahead AND p.n > c.n + @ahead - @count
ORDER BY p.n DESC";
            return Query(sql, "@today", DateTime.Today, "@ahead", periodsAhead, "@count", count);
        }

        /// <summary>
        /// The periods of a year, in order.
        /// </summary>
        public static DataTable SelectPeriods(int year)
        {
            return Query(PeriodColumns + "WHERE Year = @year ORDER BY Period", "@year", year);
        }

        /// <summary>
        /// The period of a year (no rows when it is missing).
        /// </summary>
        public static DataTable GetPeriod(int year, int period)
        {
            return Query(PeriodColumns + "WHERE Year = @year AND Period = @period", "@year", year, "@period", period);
        }

        /// <summary>
        /// The period that contains today.
        /// </summary>
        public static DataTable CurrentPeriod()
        {
            return Query(PeriodColumns + "WHERE @today BETWEEN PeriodBeginDate AND PeriodEndDate", "@today", DateTime.Today);
        }

        /// <summary>
        /// The period before the one that contains today.
        /// </summary>
        public static DataTable PreviousPeriod()
        {
            return Query(PeriodColumns + @"WHERE PeriodEndDate < (SELECT PeriodBeginDate FROM CIMSCalendar WHERE @today BETWEEN PeriodBeginDate AND PeriodEndDate)
ORDER BY PeriodEndDate DESC LIMIT 1", "@today", DateTime.Today);
        }

        /// <summary>
        /// The periods of the current fiscal year, in order.
        /// </summary>
        public static DataTable FiscalYear()
        {
            return Query(PeriodColumns + "WHERE Year = " + CurrentYear + " ORDER BY Period", "@today", DateTime.Today);
        }

        /// <summary>
        /// The periods of the current fiscal year, in order (the caller ends the range today).
        /// </summary>
        public static DataTable FiscalYear2Date()
        {
            return FiscalYear();
        }

        /// <summary>
        /// The periods of the previous fiscal year, in order.
        /// </summary>
        public static DataTable PreviousFiscalYear()
        {
            return Query(PeriodColumns + "WHERE Year = " + CurrentYear + " - 1 ORDER BY Period", "@today", DateTime.Today);
        }

        /// <summary>
        /// The years of the calendar, latest first.
        /// </summary>
        public static DataTable CalendarYears()
        {
            return Query("SELECT DISTINCT Year FROM CIMSCalendar ORDER BY Year DESC");
        }

        #endregion

        #region Users and accounts

        /// <summary>
        /// The user, when the password matches; else no rows.
        /// </summary>
        public static DataTable GetUserDataTable(string userId, string password)
        {
            return Query(@"SELECT UserID, UserFullName, AllowFinModeler FROM CIMSUser
WHERE UPPER(TRIM(UserID)) = UPPER(TRIM(@userId)) AND Password = encode(sha256(convert_to(@password, 'UTF8')), 'hex')",
                "@userId", userId, "@password", password);
        }

        /// <summary>
        /// The user, without a password check.
        /// </summary>
        public static DataTable GetUserDataTable(string userId)
        {
            return Query("SELECT UserID, UserFullName, AllowFinModeler FROM CIMSUser WHERE UPPER(TRIM(UserID)) = UPPER(TRIM(@userId))", "@userId", userId);
        }

        /// <summary>
        /// All users.
        /// </summary>
        public static DataTable SelectUsers()
        {
            return Query("SELECT UserID, UserFullName FROM CIMSUser ORDER BY UserID");
        }

        /// <summary>
        /// All user groups.
        /// </summary>
        public static DataTable SelectUserGroups()
        {
            return Query("SELECT GroupID, GroupDescription FROM CIMSUserGroup ORDER BY GroupID");
        }

        /// <summary>
        /// The accounts (AccountCode, AccountName) that the user's groups may see, by code.
        /// </summary>
        public static DataTable GetClientListForUser(string userId)
        {
            return Query(VisibleClients + " ORDER BY c.AccountCode", "@userId", userId);
        }

        /// <summary>
        /// The distinct codes of the user's accounts cut to length, with the name of the client of that code.
        /// </summary>
        public static DataTable GetClientListForUser(string userId, int length)
        {
            string sql = @"SELECT t.AccountCode, COALESCE(n.AccountName, '') AS AccountName
FROM (SELECT DISTINCT SUBSTRING(v.AccountCode, 1, @length) AS AccountCode FROM (" + VisibleClients + @") v) t
LEFT JOIN CIMSClient n ON n.AccountCode = t.AccountCode
ORDER BY t.AccountCode";
            return Query(sql, "@userId", userId, "@length", length);
        }

        /// <summary>
        /// The names (AccountStructureName) of the account code structures of the user's groups.
        /// </summary>
        public static DataTable GetAccountCodeStructures(string userId)
        {
            return Query(@"SELECT DISTINCT AccountStructureName FROM CIMSUserGroupAccountStructure
WHERE GroupID IN (" + UserGroups + ") ORDER BY AccountStructureName", "@userId", userId);
        }

        /// <summary>
        /// The levels of an account code structure, when the user's groups may use it; else no rows.
        /// </summary>
        public static DataTable SelectAccountCodeStructure(string structureName, string userId)
        {
            string sql = @"SELECT c.AccountLevel, c.StartPosition, c.AccountLength, c.AccountDescription, c.AccountStructureName
FROM CIMSConfigAccountLevel c
WHERE c.AccountStructureName = @name
AND EXISTS (SELECT 1 FROM CIMSUserGroupAccountStructure a
    WHERE a.AccountStructureName = c.AccountStructureName AND a.GroupID IN (" + UserGroups + @"))
ORDER BY c.AccountLevel";
            return Query(sql, "@name", structureName == null ? null : structureName.Trim(), "@userId", userId);
        }

        #endregion

        #region Reports

        /// <summary>
        /// Tables "ReportGroup" (the report groups the user group may see) and "Reports" (the reports of
        /// those groups, and the reports in no group with ReportGroupID NULL).
        /// </summary>
        public static DataSet SelectReports(string groupId)
        {
            DataSet reports = new DataSet();

            DataTable groups = Query(@"SELECT ReportGroupID, ReportGroupName, ParentID, Sequence FROM CIMSReportGroup
WHERE ReportGroupID IN (SELECT ReportGroupID FROM CIMSUserGroupReportGroup WHERE GroupID = @groupId)
ORDER BY ParentID, Sequence", "@groupId", groupId);
            groups.TableName = "ReportGroup";
            reports.Tables.Add(groups);

            DataTable items = Query(@"SELECT r.ReportID, r.ReportName, r.ReportFile, r.ReportTemplateFile, r.UserID, l.ReportGroupID, COALESCE(l.Sequence, 0) AS Sequence
FROM CIMSReport r
LEFT JOIN CIMSReportToReportGroup l ON l.ReportID = r.ReportID
WHERE l.ReportGroupID IS NULL
OR l.ReportGroupID IN (SELECT ReportGroupID FROM CIMSUserGroupReportGroup WHERE GroupID = @groupId)
ORDER BY l.ReportGroupID, Sequence, r.ReportName", "@groupId", groupId);
            items.TableName = "Reports";
            reports.Tables.Add(items);

            return reports;
        }

        /// <summary>
        /// SelectReports plus table "Favorites" (the user's favourite reports, ReportGroupName being the
        /// root group 'reports' or 'spreadsheets') and the relation "Favorites" from Reports on ReportID.
        /// </summary>
        public static DataSet SelectReportsWithFavorites(string userId, string groupId)
        {
            DataSet reports = SelectReports(groupId);

            DataTable favorites = Query(@"SELECT f.ReportID, r.ReportName, r.ReportFile, g.ReportGroupName
FROM CIMSReportFavorite f
JOIN CIMSReport r ON r.ReportID = f.ReportID
JOIN CIMSReportGroup g ON g.ReportGroupID = f.ReportTypeID
WHERE UPPER(TRIM(f.UserID)) = UPPER(TRIM(@userId))
ORDER BY r.ReportName", "@userId", userId);
            favorites.TableName = "Favorites";
            reports.Tables.Add(favorites);

            reports.Relations.Add(new DataRelation("Favorites", reports.Tables["Reports"].Columns["ReportID"], favorites.Columns["ReportID"], false));
            return reports;
        }

        /// <summary>
        /// Removes the user's favourites of a report type (1 reports, 3 spreadsheets).
        /// </summary>
        public static void ClearReportFavorites(string userId, int reportTypeId)
        {
            Execute("DELETE FROM CIMSReportFavorite WHERE UPPER(TRIM(UserID)) = UPPER(TRIM(@userId)) AND ReportTypeID = @reportTypeId",
                "@userId", userId, "@reportTypeId", reportTypeId);
        }

        /// <summary>
        /// Adds a report to the user's favourites of a report type (1 reports, 3 spreadsheets).
        /// </summary>
        public static void AddReportFavorite(string userId, int reportTypeId, int reportId)
        {
            Execute(@"INSERT INTO CIMSReportFavorite (UserID, ReportTypeID, ReportID)
SELECT UserID, @reportTypeId, @reportId FROM CIMSUser WHERE UPPER(TRIM(UserID)) = UPPER(TRIM(@userId))
ON CONFLICT DO NOTHING", "@userId", userId, "@reportTypeId", reportTypeId, "@reportId", reportId);
        }

        /// <summary>
        /// The user's custom reports made from a template.
        /// </summary>
        public static DataTable SelectTemplateReports(string userId)
        {
            return Query(@"SELECT ReportID, ReportName, ReportFile, ReportDescription, ReportTemplateFile FROM CIMSReport
WHERE UPPER(TRIM(UserID)) = UPPER(TRIM(@userId)) AND COALESCE(ReportTemplateFile, '') <> ''
ORDER BY ReportName", "@userId", userId);
        }

        /// <summary>
        /// A report; null when it is missing.
        /// </summary>
        public static DataRow SelectReport(int reportId)
        {
            DataTable table = Query(@"SELECT ReportID, ReportName, ReportFile, ReportDescription, ReportTemplateFile, UserID
FROM CIMSReport WHERE ReportID = @reportId", "@reportId", reportId);
            return table.Rows.Count > 0 ? table.Rows[0] : null;
        }

        /// <summary>
        /// Adds a report of the user; returns its ReportID, or -1 when the name is already used.
        /// </summary>
        public static int AddReport(string name, string file, string description, string templateFile, string userId)
        {
            DbHelper helper = new DbHelper();
            object id = helper.ExecuteScalar(@"INSERT INTO CIMSReport (ReportName, ReportFile, ReportDescription, ReportTemplateFile, UserID)
VALUES (@name, @file, @description, @template, TRIM(@userId))
ON CONFLICT DO NOTHING
RETURNING ReportID", Parameters(helper, "@name", name, "@file", file, "@description", description,
                "@template", templateFile, "@userId", userId));
            return (id == null || id == DBNull.Value) ? -1 : Convert.ToInt32(id);
        }

        /// <summary>
        /// Changes a report.
        /// </summary>
        public static void UpdateReport(int reportId, string name, string file, string description, string templateFile)
        {
            Execute(@"UPDATE CIMSReport SET ReportName = @name, ReportFile = @file, ReportDescription = @description, ReportTemplateFile = @template
WHERE ReportID = @reportId", "@name", name, "@file", file, "@description", description,
                "@template", templateFile, "@reportId", reportId);
        }

        /// <summary>
        /// Removes a report (with its group memberships and favourites).
        /// </summary>
        public static void RemoveReport(int reportId)
        {
            Execute("DELETE FROM CIMSReport WHERE ReportID = @reportId", "@reportId", reportId);
        }

        /// <summary>
        /// Puts a report last in a report group, unless it is there already.
        /// </summary>
        public static void AddReportToGroup(int reportId, int reportGroupId)
        {
            Execute(@"INSERT INTO CIMSReportToReportGroup (ReportID, ReportGroupID, Sequence)
SELECT @reportId, @groupId, COALESCE(MAX(Sequence), 0) + 1 FROM CIMSReportToReportGroup WHERE ReportGroupID = @groupId
ON CONFLICT DO NOTHING", "@reportId", reportId, "@groupId", reportGroupId);
        }

        /// <summary>
        /// Takes a report out of a report group.
        /// </summary>
        public static void RemoveReportFromGroup(int reportId, int reportGroupId)
        {
            Execute("DELETE FROM CIMSReportToReportGroup WHERE ReportID = @reportId AND ReportGroupID = @groupId",
                "@reportId", reportId, "@groupId", reportGroupId);
        }

        #endregion

        #region Rates, identifiers and loads

        /// <summary>
        /// The rates of a rate table whose records carry identifiers: RateCode, Description, IdentifierCount.
        /// </summary>
        public static DataTable SelectRateCodesWithIdentifiers(string rateTable)
        {
            return Query(@"SELECT r.RateCode, r.Description, COUNT(*)::int AS IdentifierCount
FROM CIMSRate r
JOIN CIMSRateIdentifier i ON i.RateCode = r.RateCode
WHERE r.RateTable = @rateTable
GROUP BY r.RateCode, r.Description
ORDER BY r.RateCode", "@rateTable", rateTable);
        }

        /// <summary>
        /// All identifiers (IdentNumber, IdentDescription).
        /// </summary>
        public static DataTable SelectIdentifiers()
        {
            return Query("SELECT IdentNumber, IdentDescription FROM CIMSIdent ORDER BY IdentDescription");
        }

        /// <summary>
        /// The identifiers that the records of a rate carry.
        /// </summary>
        public static DataTable SelectIdentifiers(string rateCode)
        {
            return Query(@"SELECT i.IdentNumber, i.IdentDescription
FROM CIMSIdent i
JOIN CIMSRateIdentifier ri ON ri.IdentNumber = i.IdentNumber
WHERE ri.RateCode = TRIM(@rateCode)
ORDER BY i.IdentDescription", "@rateCode", rateCode);
        }

        /// <summary>
        /// The identifiers that the records of the rates of a rate group carry.
        /// </summary>
        public static DataTable SelectIdentifiers(int rateGroupId)
        {
            return Query(@"SELECT DISTINCT i.IdentNumber, i.IdentDescription
FROM CIMSIdent i
JOIN CIMSRateIdentifier ri ON ri.IdentNumber = i.IdentNumber
JOIN CIMSRate r ON r.RateCode = ri.RateCode
WHERE r.RateGroupID = @rateGroupId
ORDER BY i.IdentDescription", "@rateGroupId", rateGroupId);
        }

        /// <summary>
        /// The rate groups (RateGroupID, GroupTitle, GroupTitleLong) that have rates with summary data.
        /// </summary>
        public static DataTable SelectUsedRateGroups()
        {
            return Query(@"SELECT g.RateGroupID, g.GroupTitle, g.GroupTitleLong
FROM CIMSRateGroup g
WHERE EXISTS (SELECT 1 FROM CIMSRate r JOIN CIMSSummary s ON s.RateCode = r.RateCode AND s.RateTable = r.RateTable
    WHERE r.RateGroupID = g.RateGroupID)
ORDER BY g.RateGroupID");
        }

        /// <summary>
        /// The rates (RateCode, Description, DecimalPlacesFlag) of a rate group that have summary data.
        /// </summary>
        public static DataTable SelectUsedRates(int rateGroupId)
        {
            return Query(@"SELECT DISTINCT r.RateCode, r.Description, r.DecimalPlacesFlag
FROM CIMSRate r
WHERE r.RateGroupID = @rateGroupId
AND EXISTS (SELECT 1 FROM CIMSSummary s WHERE s.RateCode = r.RateCode AND s.RateTable = r.RateTable)
ORDER BY r.RateCode", "@rateGroupId", rateGroupId);
        }

        /// <summary>
        /// The loads with detail records (LoadTrackingUID, SourceFeed, StartDate, EndDate) that end by a date, latest first.
        /// </summary>
        public static DataTable SelectDetailLoadTracking(DateTime lastReportingDate)
        {
            return Query(@"SELECT LoadTrackingUID, SourceFeed, StartDate, EndDate FROM CIMSLoadTracking
WHERE DetailRecords > 0 AND EndDate <= @lastDate
ORDER BY EndDate DESC, LoadTrackingUID DESC", "@lastDate", lastReportingDate.Date);
        }

        #endregion

        #region Helpers

        private static DataTable Query(string sql, params object[] namesAndValues)
        {
            DbHelper helper = new DbHelper();
            return helper.ExecuteDataTable(sql, Parameters(helper, namesAndValues));
        }

        private static void Execute(string sql, params object[] namesAndValues)
        {
            DbHelper helper = new DbHelper();
            helper.ExecuteNonQuery(sql, Parameters(helper, namesAndValues));
        }

        /// <summary>
        /// Parameters from name, value pairs: an int is Int32, a DateTime a Date, anything else a String.
        /// </summary>
        private static List<DbParameter> Parameters(DbHelper helper, params object[] namesAndValues)
        {
            List<DbParameter> parameters = new List<DbParameter>();
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                object value = namesAndValues[i + 1];
                DbType type = (value is int) ? DbType.Int32 : (value is DateTime) ? DbType.Date : DbType.String;
                parameters.Add(helper.CreateParameter((string)namesAndValues[i], type, value));
            }
            return parameters;
        }

        #endregion
    }
}
