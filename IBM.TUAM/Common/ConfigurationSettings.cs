/*
 * Reads every row of CIMSConfigOptions into a map from option name to value, and the typed
 * properties look names up in that map, with a default for each. Current keeps one instance per
 * web request in HttpContext.Items, so the table is read once per request. Outside a request,
 * every read of Current runs the query again. Only a value that is missing, empty or unparsable
 * falls back to its default.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web;
using IBM.TUAM.Data;

namespace IBM.TUAM.Common
{
    /// <summary>
    /// The configuration options of table CIMSConfigOptions (one row a property, named as the property).
    /// A property whose row is missing has its default. Read once a web request.
    /// </summary>
    public class ConfigurationSettings
    {
        /// <summary>
        /// Names compare ignoring case, so "usE13Periods" finds "Use13Periods". When two rows trim
        /// to the same name, the later row read wins.
        /// </summary>
        private readonly Dictionary<string, string> options = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

        private ConfigurationSettings()
        {
            // DbHelper() looks up the reporting data source, so building settings throws
            // DataSourceNotFoundException when the registry does not name it, and
            // DataSourceInvalidException when it cannot connect.
            DataTable table = new DbHelper().ExecuteDataTable("SELECT PropertyName, PropertyValue FROM CIMSConfigOptions", null);
            foreach (DataRow row in table.Rows)
            {
                // Column 0 is the name and column 1 the value, as the SELECT orders them. A NULL
                // value becomes an empty string, which GetString treats as missing.
                options[row[0].ToString().Trim()] = row[1].ToString().Trim();
            }
        }

        /// <summary>
        /// The settings of the reporting data source.
        /// </summary>
        public static ConfigurationSettings Current
        {
            get
            {
                HttpContext context = HttpContext.Current;
                // With no request, such as on a background thread, nothing is cached and the table
                // is queried on each call.
                if (context == null)
                {
                    return new ConfigurationSettings();
                }
                // The cached instance lives only as long as this request's Items.
                ConfigurationSettings settings = context.Items["ConfigurationSettings"] as ConfigurationSettings;
                if (settings == null)
                {
                    settings = new ConfigurationSettings();
                    context.Items["ConfigurationSettings"] = settings;
                }
                return settings;
            }
        }

        private string GetString(string name, string defaultValue)
        {
            string value;
            // An empty value counts as unset, so a blank row yields the default rather than "".
            return (options.TryGetValue(name, out value) && value.Length > 0) ? value : defaultValue;
        }

        private int GetInt(string name, int defaultValue)
        {
            int value;
            // A null, non-numeric or out-of-range value (for example "99999999999") fails TryParse
            // and gives the default.
            return int.TryParse(GetString(name, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        private bool GetBool(string name, bool defaultValue)
        {
            string value = GetString(name, null);
            if (value == null)
            {
                return defaultValue;
            }
            // Only "Y" and "true" in any case, or exactly "1", give true. Any other non-empty
            // value, such as "N", "yes" or "0", gives false rather than the default.
            return value.Equals("Y", StringComparison.InvariantCultureIgnoreCase) || value.Equals("true", StringComparison.InvariantCultureIgnoreCase) || value.Equals("1");
        }

        public int AccountParameterSelectionLevel { get { return GetInt("AccountParameterSelectionLevel", 1); } }

        public bool ClientDropdownExactLen { get { return GetBool("ClientDropdownExactLen", false); } }

        public int CustomReportGroupID { get { return GetInt("CustomReportGroupID", 2); } }

        public int CustomSpreadsheetGroupID { get { return GetInt("CustomSpreadsheetGroupID", 4); } }

        public bool EnableOpenInExcel { get { return GetBool("EnableOpenInExcel", false); } }

        /// <summary>
        /// Last date that reports may be run for (yyyy-MM-dd); today when not set.
        /// </summary>
        public DateTime LastReportingDate
        {
            get
            {
                DateTime value;
                // The value must match the format exactly, with a four-digit year and two-digit
                // month and day. A single-digit day fails and falls back to today.
                return DateTime.TryParseExact(GetString("LastReportingDate", null), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out value)
                    ? value : DateTime.Today;
            }
        }

        /// <summary>
        /// Only the first character is used, so "ZZ" gives 'Z'. An empty value cannot reach [0],
        /// because GetString returns "~" instead.
        /// </summary>
        public char LastSortedSequenceCharacter { get { return GetString("LastSortedSequenceCharacter", "~")[0]; } }

        public string LocationCustomReports { get { return Configuration.MapPath(GetString("LocationCustomReports", "~/reports/custom")); } }

        public string LocationSavedReports { get { return Configuration.MapPath(GetString("LocationSavedReports", "~/reports/saved")); } }

        public string LocationStandardReports { get { return Configuration.MapPath(GetString("LocationStandardReports", "~/reports")); } }

        public int SessionTimeoutMinutes { get { return GetInt("SessionTimeoutMinutes", 20); } }

        public bool Use13Periods { get { return GetBool("Use13Periods", false); } }

        public bool UseLDAPinWWR { get { return GetBool("UseLDAPinWWR", false); } }

        public bool WebAccountCodeListNoName { get { return GetBool("WebAccountCodeListNoName", false); } }

        public bool WebAllowPasswordChange { get { return GetBool("WebAllowPasswordChange", false); } }

        public int WebReportScriptTimeout { get { return GetInt("WebReportScriptTimeout", 600); } }
    }
}
