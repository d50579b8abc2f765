/*
 * Static helpers for report rendering. They build localized labels and date ranges from resource
 * strings, cut account codes to a configured start and length for display and drill-down ranges,
 * and produce numeric format strings. They also assemble drill-down query strings for report.aspx,
 * work out period and week dates, and pick a font suited to the UI language. The padding helpers
 * share a configurable high-sorting character, and the chosen font is cached in a static field
 * after the first lookup.
 */
using System;
using System.Data;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Drawing.Text;
using System.Collections.Generic;
using System.IO;

using IBM.TUAM.Common;
using IBM.TUAM.Data;
using IBM.TUAM.Messages;

namespace IBM.TUAM {
    public class ReportLibrary {
        /// <summary>
        /// The {0} placeholder receives either a server URL or a local directory path followed by a
        /// slash, so the prefix must already end with a separator.
        /// </summary>
        private const string IMAGE_PATH = "{0}images/ReportLogo.jpg";
        /// <summary>
        /// Null means no font has been chosen yet. Once set, even to an empty string, the Font
        /// property returns this value without looking again.
        /// </summary>
        private static string font = null;

        #region Public Methods
        public static string Text(string key) {
            // The lookup uses the current UI culture of the resource manager. A missing key gives
            // null rather than an exception.
            return ReportLabels.ResourceManager.GetString(key);
        }

        public static string FormatedText(string formatKey, params object[] values) {
            // The resource string is the format pattern. If the key is missing, the null pattern
            // makes string.Format throw.
            return string.Format(CultureInfo.CurrentCulture, 
                ReportLabels.ResourceManager.GetString(formatKey), values);
        }

        public static string BillingPeriod(string startDate, string endDate) {
            // Both dates must be exactly yyyy-MM-dd, such as 2023-01-31. Any other shape throws
            // FormatException before any formatting happens.
            DateTime fromDate = DateTime.ParseExact(startDate, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            DateTime toDate = DateTime.ParseExact(endDate, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            
            // Parsing is culture-invariant, but the output uses the current culture, so date order
            // and separators follow the reader's locale.
            return string.Format(CultureInfo.CurrentCulture,
                ReportLabels.BILLING_PERIOD, fromDate, toDate);
        }

        public static string DateRange(string startDate, string endDate) {
            DateTime fromDate = DateTime.ParseExact(startDate, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            DateTime toDate = DateTime.ParseExact(endDate, "yyyy-MM-dd", CultureInfo.InvariantCulture);

            // Same parsing as BillingPeriod; only the label pattern differs.
            return string.Format(CultureInfo.CurrentCulture,
                ReportLabels.DATE_RANGE, fromDate, toDate);
        }

        public static string DateRange2(string startDate, string endDate) {
            DateTime fromDate = DateTime.ParseExact(startDate, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            DateTime toDate = DateTime.ParseExact(endDate, "yyyy-MM-dd", CultureInfo.InvariantCulture);

            // A third label pattern with the same invariant parsing and current-culture output.
            return string.Format(CultureInfo.CurrentCulture,
                ReportLabels.DATE_RANGE2, fromDate, toDate);
        }
        public static string ReportRunAt(string reportName, DateTime dateTime) {
            // The run time is inserted as a DateTime, so the label pattern controls its format.
            return string.Format(CultureInfo.CurrentCulture, 
                ReportLabels.REPORT_RUN_AT, reportName, dateTime);
        }

        public static string HeaderImage(string serverUrl) {
            string imageUrl = "";

            if (serverUrl == null || serverUrl.Length == 0) {
                // The logo is looked for under the parent of the application base directory, not
                // inside it.
                DirectoryInfo di = new DirectoryInfo(AppDomain.CurrentDomain.SetupInformation.ApplicationBase);
                string filename = string.Format(IMAGE_PATH, di.Parent.FullName + "/");
                if (File.Exists(filename)) {
                    imageUrl = "file:///" + filename;
                }
            } else {
                // The server URL is used as given, so it needs a trailing slash to form a valid
                // path to images/ReportLogo.jpg.
                imageUrl = string.Format(CultureInfo.InvariantCulture, IMAGE_PATH, serverUrl);
            }
            return imageUrl;
        }

        public static string DisplayAccountName(string accountCode, string accountName,
            int accountStart, int accountLength) {
            // The case-preserving slice is used here, unlike DisplayAccountCode, which upper-cases
            // it.
            accountCode = DisplayAccountCode2(accountCode, accountStart, accountLength);
            string displayName;
            if (accountName == null || accountName.Trim().Equals(string.Empty, StringComparison.InvariantCultureIgnoreCase)) {
                //If name is unknown, just show the code.
                if (accountCode.Trim().Length == 0) {
                    // Shown only when both the name and the sliced code are blank or whitespace.
                    displayName = ReportLabels.BLANK_ACCOUNT;
                } else {
                    displayName = accountCode;
                }
            } else {
                // For example, code slice "AB12" with name "Sales" gives "AB12 - Sales".
                displayName = string.Format("{0} - {1}", accountCode, accountName);
            }
            return displayName;
        }

        public static string DisplayAccountCode(string accountCode, int accountStart, int accountLength) {
            // accountStart is 1-based: start 3, length 2 on "ABCDEF" gives "CD". The range must
            // fit inside the code, or Substring throws.
            return accountCode.Substring(accountStart - 1, accountLength).ToUpper();
        }

        public static string DisplayAccountCode2(string accountCode, int accountStart, int accountLength) {
            // Same 1-based slice as DisplayAccountCode but keeps the original case.
            return accountCode.Substring(accountStart - 1, accountLength);
        }

        public static string ResourceRateDecimalPositions(string decimalFlag) {
            // The flag is compared case-insensitively, so "f" also selects four decimals. A null
            // flag throws.
            if (decimalFlag.Equals("F", StringComparison.InvariantCultureIgnoreCase)) {
                //As there are no more than 4 decimal places to show
                //If decimal flag is 'F' show always 4 decimals for display purposes
                return "N4";
            } else {
                // Any flag other than F, including an empty string, shows eight decimal places.
                return "N8";
            }

        }

        public static string ResourceUnitsDecimalPositions(int decimalPlaces) {
            // Produces a standard numeric format string, such as 3 giving "N3".
            return string.Format("N{0}", decimalPlaces);
        }
        /// <summary>
        /// Format the number to the desired decimal places
        /// </summary>
        /// <param name="decimalFlag">The desired decimal places</param>
        /// <returns>
        ///     A string that formats the number to the desired decimal places
        ///     or "N2" for 2 decimal formatting by default
        /// </returns>
        public static string ResourceUnitsDecimalPositions(string decimalFlag) {
            int decimalPlaces;
            // Only an all-digit string is accepted, so "-1", "2.5" or "" fall back to two
            // decimals.
            if (Regex.IsMatch(decimalFlag, @"^\d+$")) {
                decimalPlaces = int.Parse(decimalFlag);
            }
            else {
                //No valid decimal flag, so show 2 decimals by default
                decimalPlaces = 2;
            }
            return ResourceUnitsDecimalPositions(decimalPlaces);
        }

        /// <summary>
        /// The character after the highest one sort using ordinal values.
        /// Default value is ~.
        /// </summary>
        private static char MaxAccountCharacter {
            // Any failure reading the configuration, not only a missing value, falls back to the
            // tilde, which sorts after letters and digits in ordinal order.
            get {
                try {
                    return ConfigurationSettings.Current.LastSortedSequenceCharacter;
                }
                catch {
                    return '~';
                }
            }
        }

        /// <summary>
        /// Builds the upper bound of an account range. When the code is too short for the requested
        /// slice, the part from the start position onward is padded with the high-sorting
        /// character.
        /// </summary>
        public static string DrilldownAccountEnd(string accountCode, int accountStart, int accountLength) {
            // Example: code "ABC", start 2, length 4 needs 5 characters but has 3. Substring(1)
            // gives "BC", padded to "BC~~" with the default character.
            if (accountCode.Length < accountStart - 1 + accountLength) {
                // Math.Min keeps Substring from starting past the end, so a start beyond the code
                // gives an all-padding string of length accountLength.
                accountCode = accountCode.Substring(Math.Min(accountStart - 1, accountCode.Length)).PadRight(accountLength, MaxAccountCharacter);
            } else {
                accountCode = accountCode.Substring(accountStart - 1, accountLength);
            }

            return accountCode;
        }

        /// <summary>
        /// The structure string lists the segment lengths per invoice level, separated by commas.
        /// For "2,4,6", level 2 gives 4.
        /// </summary>
        public static int DrilldownAccountLength(int invoiceLevel, string accountCodeStructureLevels) {
            int length;
            string[] accountStructure = accountCodeStructureLevels.Split(new char[] { ',' });
            // Levels below 1 or beyond the number of listed lengths give 0 instead of an index
            // error.
            if (invoiceLevel < 1) {
                length = 0;
            } else if (invoiceLevel > accountStructure.Length) {
                length = 0;
            } else {
                // The entry must be an integer. Surrounding spaces are allowed by int.Parse, but
                // an empty entry such as in "2,,6" throws.
                length = int.Parse(accountStructure[invoiceLevel - 1]);
            }
            return length;
        }

        /// <summary>
        /// Return the max value of a list of values as string, skipping values that are not numbers
        /// </summary>
        /// <returns>string with the max value</returns>
        public static string Max(string value, params string[] values) {
            int i;
            // The first value must parse as an integer or int.Parse throws. Only the remaining
            // values are skipped when they are not numbers.
            int maxValue = int.Parse(value);
            for (int v = 0; v < values.Length; v++) {
                if (int.TryParse(values[v], out i)) {
                    // Example: Max("3", "7", "x", "5") ignores "x" and returns "7".
                    maxValue = Math.Max(maxValue, i);
                }
            }
            return maxValue.ToString(); 
        }

        public static string ConvertIdentifierID(string identifierID, string identifierValue, DateTime accountingStartDate,
            DateTime accountingEndDate, DateTime usageStartDate, DateTime usageEndDate)
        {
            string formattedValue = identifierValue;
            
            // Identifier 998 is matched after trimming, and its value is replaced by the
            // accounting dates as short dates in the current culture.
            if (identifierID.Trim().Equals("998", StringComparison.InvariantCultureIgnoreCase))
            {
                formattedValue = string.Format("{0:d} - {1:d}", accountingStartDate, accountingEndDate);
            }
            else if (identifierID.Trim().Equals("999", StringComparison.InvariantCultureIgnoreCase))
            {
                formattedValue = string.Format("{0:d} - {1:d}", usageStartDate, usageEndDate);
            }
            return formattedValue;
        }

        #region Drilldowns

        /// <summary>
        /// Builds a drill-down to an invoice at one level, using a single account code as both the
        /// start and the end of the range.
        /// </summary>
        public static string DrilldownURLforInvoice(string reportfile, string serverPath, string accountCodeStructure,
             string accountStart, string accountCode, string invoiceLevel, string dateStart, string dateEnd) {
            string[] accountStructure = accountCodeStructure.Split(new char[] { ',' });
            string accountLength;
            int level;
            // A non-numeric level, a level below 1 or a level past the end of the structure all
            // send AccountLength=0.
            if (int.TryParse(invoiceLevel, out level)) {
                if (level > 0 && accountStructure.Length >= level) {
                    accountLength = accountStructure[level - 1];
                }
                else {
                    accountLength = "0";
                }
            }
            else {
                accountLength = "0";
            }


            StringBuilder url = new StringBuilder();
            url.AppendFormat("{0}report.aspx?reportFile={1}", serverPath, reportfile);
            // A "#" would begin the URL fragment and cut off the rest of the query, so it is
            // escaped. Other characters are appended as given.
            url.AppendFormat("&AccountCodeStart={0}", accountCode.Replace("#", "%23"));
            url.AppendFormat("&AccountCodeEnd={0}", accountCode.Replace("#", "%23"));
            url.AppendFormat("&AccountStart={0}", accountStart);
            url.AppendFormat("&AccountLength={0}", accountLength);
            url.AppendFormat("&DateStart={0}", dateStart);
            url.AppendFormat("&DateEnd={0}", dateEnd);
            url.AppendFormat("&InvoiceLevel={0}", invoiceLevel);
            url.AppendFormat("&AccountCodeStructure={0}", accountCodeStructure);
            url.AppendFormat("&graph=N&reportID=0&reportname={0}", ReportLabels.INVOICE);
            url.Append("&SubTotalLength=0&InvoiceNumber=1&drill=true");
            return url.ToString();
		}        

        /// <summary>
        /// Like DrilldownURLforInvoice, but takes an explicit range and length instead of deriving
        /// the length from the level.
        /// </summary>
        public static string DrilldownURLforSubInvoice(string reportfile, string serverPath, string accountCodeStructure,
            string accountStart, string accountLength, string accountCodeStart,
            string accountCodeEnd, string invoiceLevel, string dateStart,
            string dateEnd) {
            // sql securing - residency allows longer field length than configurable length (varchar type).  Drilldowns kill the ending characters,
            // this function pads on the ending so the configurable setting stays at its length - pad with the max account character
            accountCodeEnd = accountCodeEnd.PadRight(int.Parse(accountLength), MaxAccountCharacter);

            StringBuilder url = new StringBuilder();
            // accountLength must be an integer, or the padding step above throws. Padding never
            // shortens: "AB" with length 4 becomes "AB~~", while a longer end code is left as is.
            url.AppendFormat("{0}report.aspx?reportFile={1}", serverPath, reportfile);
            url.AppendFormat("&AccountCodeStart={0}", accountCodeStart.Replace("#", "%23"));
            url.AppendFormat("&AccountCodeEnd={0}", accountCodeEnd.Replace("#", "%23"));	
            url.AppendFormat("&AccountStart={0}", accountStart);
            url.AppendFormat("&AccountLength={0}", accountLength);
            url.AppendFormat("&DateStart={0}", dateStart);
            url.AppendFormat("&DateEnd={0}", dateEnd);
            url.AppendFormat("&InvoiceLevel={0}", invoiceLevel);
            url.AppendFormat("&AccountCodeStructure={0}", accountCodeStructure);
            url.AppendFormat("&graph=N&reportID=0&reportname={0}", ReportLabels.INVOICE);
            url.Append("&SubTotalLength=0&InvoiceNumber=1&drill=true");
            return url.ToString();
        }	

		/// <summary>
		/// Builds a units drill-down for one rate code, rate group and shift. The start and end are
		/// both the same slice of the account code.
		/// </summary>
		public static string UnitsDrilldownURLforRateCode(string reportfile, string serverPath,
            string accountCode, string accountStart, string accountLength, string rateCode,
            string dateStart, string dateEnd, string rateGroup, string shift) {
            // Converts the 1-based start from the query into a 0-based Substring index.
            int accStart = int.Parse(accountStart) - 1;
            int accLength = int.Parse(accountLength);
            string formattedAccountCode;
            // Example: "ABCDE" with start 3 and length 5 needs 7 characters, so the slice runs to
            // the end and gives "CDE" instead of throwing.
            if (accLength + accStart > accountCode.Length) {
                formattedAccountCode = accountCode.Substring(accStart)
                    .Replace("#", "%23");
            } else {
                formattedAccountCode = accountCode.Substring(accStart, accLength)
                    .Replace("#", "%23");
            }

            StringBuilder url = new StringBuilder();
            // Unlike the invoice URLs, reportID comes right after the report file, and no graph,
            // invoice level or structure parameters are sent.
            url.AppendFormat("{0}report.aspx?reportFile={1}&reportID=0", serverPath, reportfile);
            url.AppendFormat("&AccountCodeStart={0}", formattedAccountCode);
            url.AppendFormat("&AccountCodeEnd={0}", formattedAccountCode);
            url.AppendFormat("&AccountStart={0}", accountStart);
            url.AppendFormat("&AccountLength={0}", accountLength);
            url.AppendFormat("&RateCode={0}", rateCode);
            url.AppendFormat("&DateStart={0}", dateStart);
            url.AppendFormat("&DateEnd={0}", dateEnd);	
            url.AppendFormat("&RateGroupNumber={0}", rateGroup);
            url.AppendFormat("&shift={0}", shift);
            url.Append("&drill=true");
            return url.ToString();			
		}

        /// <summary>
        /// Same slicing and URL building as UnitsDrilldownURLforRateCode, but without the rate code
        /// and shift parameters.
        /// </summary>
        public static string UnitsDrilldownURLforRateGroup(string reportfile, string serverPath,
            string accountCode, string accountStart, string accountLength, string dateStart,
            string dateEnd, string rateGroup) {
            int accStart = int.Parse(accountStart) - 1;
            int accLength = int.Parse(accountLength);
            string formattedAccountCode;
            // A start inside the code but with too short a tail keeps the remaining characters
            // rather than throwing.
            if (accLength + accStart > accountCode.Length) {
                formattedAccountCode = accountCode.Substring(accStart)
                    .Replace("#", "%23");
            } else {
                formattedAccountCode = accountCode.Substring(accStart, accLength)
                    .Replace("#", "%23");
            }
            StringBuilder url = new StringBuilder();
            url.AppendFormat("{0}report.aspx?reportFile={1}&reportID=0", serverPath, reportfile);
            url.AppendFormat("&AccountCodeStart={0}", formattedAccountCode);
            url.AppendFormat("&AccountCodeEnd={0}", formattedAccountCode);
            url.AppendFormat("&AccountStart={0}", accountStart);
            url.AppendFormat("&AccountLength={0}", accountLength);
            url.AppendFormat("&DateStart={0}", dateStart);
            url.AppendFormat("&DateEnd={0}", dateEnd);	
            url.AppendFormat("&RateGroupNumber={0}", rateGroup);
            url.Append("&drill=true");
            return url.ToString();
        }			
		#endregion

        #region Date Utils
        /// <summary>
        /// Gets the week number within the month of the date provided.
        /// </summary>
        /// <param name="startDate">The date for which week will be calculated.</param>
        /// <returns>The week number within the month.</returns>
        public static int GetWeek(DateTime startDate) {
            int weekNumber;
            // Weeks are counted from Sunday, based on the weekday of the first of the month.
            DateTime fromDate = new DateTime(startDate.Year, startDate.Month, 1, CultureInfo.CurrentCulture.Calendar);
            // DayOfWeek runs from Sunday as 0, so weekday1 runs from 1 for Sunday to 7 for
            // Saturday.
            int weekday1 = Convert.ToInt32(fromDate.DayOfWeek, CultureInfo.InvariantCulture) + 1;
            // Example: a month starting on Wednesday gives weekday1 = 4. Day 4 gives 8, which is
            // week 1, and day 5 gives 9, which is week 2.
            if (startDate.Day + weekday1 <= 8) {
                weekNumber = 1;
            } else if (startDate.Day + weekday1 <= 15) {
                weekNumber = 2;
            } else if (startDate.Day + weekday1 <= 22) {
                weekNumber = 3;
            } else if (startDate.Day + weekday1 <= 29) {
                weekNumber = 4;
            } else if (startDate.Day + weekday1 <= 36) {
                weekNumber = 5;
            } else {
                // Reached only when the month starts late in the week and has 30 or 31 days, for
                // example the 31st of a month starting on Saturday.
                weekNumber = 6;
            }
            return weekNumber;
        }
		
        public static DateTime GetPeriodStart(string period, string year) {
            // Looks up the configured period for the year and period number. The default below is
            // used only when no row comes back.
            DataTable dtPeriod = DataCollection.GetPeriod(int.Parse(year), int.Parse(period));
            //Set a default value based on the period number
            DateTime startDate = new DateTime(int.Parse(year), ((int.Parse(period) > 12 ? 12 : int.Parse(period))), 1);
            if (dtPeriod.Rows.Count > 0) {
                // The column name is upper-cased, so the table must expose PERIODBEGINDATE holding
                // a DateTime, not a DBNull.
                startDate = (DateTime)dtPeriod.Rows[0]["PeriodBeginDate".ToUpperInvariant()];
            }
            return startDate;
        }

        public static DateTime GetPeriodEnd(string period, string year) {
            DataTable dtPeriod = DataCollection.GetPeriod(int.Parse(year), int.Parse(period));
            //Set a default value based on the period number
            DateTime endDate = new DateTime(int.Parse(year), ((int.Parse(period) > 12 ? 12 : int.Parse(period))), 1);
            if (dtPeriod.Rows.Count > 0) {
                // Reads the PERIODENDDATE column of the first matching row.
                endDate = (DateTime)dtPeriod.Rows[0]["PeriodEndDate".ToUpperInvariant()];
            }
            return endDate;
        }

        /// <summary>
        /// Returns the Sunday that starts the week of the given date, clamped so it never falls
        /// before the first of the same month.
        /// </summary>
        public static DateTime GetFirstDayOfWeek(DateTime startDate) {
            int startDay;
            int weekday = Convert.ToInt32(startDate.DayOfWeek, CultureInfo.InvariantCulture) + 1;
            // Example: Saturday the 7th has weekday 7, so 7 - 7 = 0 and the result is the 1st.
            if (startDate.Day - weekday <= 0) {
                startDay = 1;
            } else {
                // Example: Thursday the 12th has weekday 5, so the start day is 12 - 4 = 8, the
                // Sunday of that week.
                startDay = startDate.Day - (weekday - 1);
            }
            return new DateTime(startDate.Year, startDate.Month, startDay, CultureInfo.CurrentCulture.Calendar);
        }

        #endregion

        #endregion
        #region Private Methods
        private static Dictionary<string, string> InstalledFontNames {
            get {
                // The keys are family names in US English, so the Font property can look them up
                // whatever the UI language is.
                int lcid = CultureInfo.CreateSpecificCulture("en-US").LCID;
                Dictionary<string, string> installedFontNames = new Dictionary<string, string>();
                // The installed families are listed again on every read. Font avoids repeated cost
                // by calling this only while nothing is cached.
                InstalledFontCollection fonts = new InstalledFontCollection();
                foreach (FontFamily family in fonts.Families) {
                    // Stores font on key: localized name, value: ASCII name 
                    installedFontNames[family.GetName(lcid)] = family.Name;
                }
                return installedFontNames;
            }
        }

        /// <summary>
        /// Chooses a language-specific font first, then a general fallback, then an empty string.
        /// The result is cached in the static field.
        /// </summary>
        public static string Font {
            get {
                if (font == null) {
                    Dictionary<string, string> installedFontNames = InstalledFontNames;
                    string language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
                    // Chinese needs the full culture name because the two variants share the
                    // two-letter code "zh", while other languages match on the two-letter code
                    // alone.
                    string region = CultureInfo.CurrentUICulture.ToString();
                    //In specific cases the default font does not look nice so
                    //a special font is applied for these languages
                    if (language.Equals("ja")) {//Japan
                        if (installedFontNames.ContainsKey("MS Gothic")) {
                            font = installedFontNames["MS Gothic"];//MS Gothic
                        }
                    } else if (language.Equals("ko")) {//Korean
                        if (installedFontNames.ContainsKey("GulimChe")) {
                            font = installedFontNames["GulimChe"];//GulimChe
                        }
                    } else if (language.Equals("ar")) {//Arabic
                        if (installedFontNames.ContainsKey("Simplified Arabic Fixed")) {
                            font = installedFontNames["Simplified Arabic Fixed"];//Simplified Arabic Fixed
                        }
                    } else if (region.Equals("zh-CN")) {//China
                        if (installedFontNames.ContainsKey("MingLiU")) {
                            font = installedFontNames["MingLiU"];//MingLiU
                        }
                    } else if (region.Equals("zh-TW")) {//Taiwan
                        if (installedFontNames.ContainsKey("NSimSun")) {
                            font = installedFontNames["NSimSun"];//NSimSun
                        }
                    }
                    // Also reached when the language-specific font is not installed, or when the
                    // UI language has no special case.
                    if (string.IsNullOrEmpty(font)) {
                        //Try if Arial unicode exist, to find 
                        //a font that can support universal characters
                        if (installedFontNames.ContainsKey("Arial Unicode MS")) {
                            font = installedFontNames["Arial Unicode MS"];
                        }
                        //If Arial unicode doesn't exist Arial will do 
                        //for the rest of the languages
                        else if (installedFontNames.ContainsKey("Arial")) {
                            font = installedFontNames["Arial"];//Arial
                        }
                        //If no fonts are supported, show whatever happens 
                        else {
                            // The empty string is cached like any other result, so fonts installed
                            // later are not noticed until the process restarts.
                            font = string.Empty;
                        }
                    }
                }
                return font;
            }
        }

        #endregion
    }
}
