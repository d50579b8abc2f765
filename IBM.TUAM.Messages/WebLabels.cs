/*
 * Provides localized strings for the web interface as static read-only properties, each bound to
 * one key in the embedded resource set IBM.TUAM.Messages.WebLabels. Every getter reads through the
 * lazily created ResourceManager property and passes the static resourceCulture, so the culture
 * chosen through Culture applies to all of them at once. The key strings are literals that match
 * the property names; renaming a property leaves its key unchanged, while editing a key breaks the
 * link to the stored text. Properties are independent, with no shared formatting or fallback
 * between related names.
 */
using System.Text;
using System.Reflection;
using System.Resources;
using System.Diagnostics;

namespace IBM.TUAM.Messages
{
    /// <summary>
    /// With Just My Code enabled, the debugger treats these members as non-user code and steps over
    /// them.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class WebLabels
    {
        /// <summary>
        /// Shared by every getter in this class; null until the ResourceManager getter first runs,
        /// then reused, so normally only one manager is built.
        /// </summary>
        private static ResourceManager resourceMan;

        /// <summary>
        /// Null unless Culture is assigned; while null, each GetString call resolves the language
        /// from the calling thread's CurrentUICulture.
        /// </summary>
        private static System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// Internal and empty: code outside this assembly cannot instantiate the class, and nothing
        /// here needs an instance because every member is static.
        /// </summary>
        internal WebLabels()
        {
        }

        /* This property returns the cached ResourceManager instance used by this class. */
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The lazy check means no resource data is touched until the first label is read,
                // so a wrong base name surfaces only at that first read.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // Binds the manager to the base name given here and to the assembly that
                    // declares WebLabels; other cultures come from satellite assemblies of that
                    // assembly, and a base name with no matching resource makes lookups throw
                    // MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("IBM.TUAM.Messages.WebLabels", typeof(WebLabels).Assembly);
                    resourceMan = temp;
                }
                // Every later call returns this same instance, so the resource sets it has already
                // loaded are reused across all label reads.
                return resourceMan;
            }
        }

        // Overrides the current thread's CurrentUICulture property for all resource lookups using this strongly typed resource class.
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                // No validation is done: any CultureInfo, or null, is stored. Because the field is
                // static, a culture set while serving one user or thread changes the text that
                // every later caller of WebLabels sees. For example, setting fr-FR makes Account
                // read the fr-FR entry even on a thread whose UI culture is en-US.
                resourceCulture = value;
            }
        }

        public static string Account
        {
            get
            {
                // Example: with Culture null and a thread UI culture of de-DE, GetString tries
                // de-DE, then de, then the neutral resources. It returns the first Account entry
                // it finds, or null if none of them has one.
                return ResourceManager.GetString("Account", resourceCulture);
            }
        }

        public static string AccountCodeEndLabel
        {
            get
            {
                // AccountCodeStartLabel and AccountCodeEndLabel are separate keys; a culture that
                // defines only one of them shows the other from its parent or the neutral
                // resources.
                return ResourceManager.GetString("AccountCodeEndLabel", resourceCulture);
            }
        }

        public static string AccountCodeLevelFormat
        {
            get
            {
                // Returned exactly as stored; this getter does no string formatting, so if the
                // text carries placeholders the caller must fill them.
                return ResourceManager.GetString("AccountCodeLevelFormat", resourceCulture);
            }
        }

        public static string AccountCodeLevelLabel
        {
            get
            {
                return ResourceManager.GetString("AccountCodeLevelLabel", resourceCulture);
            }
        }

        public static string AccountCodeStartLabel
        {
            get
            {
                return ResourceManager.GetString("AccountCodeStartLabel", resourceCulture);
            }
        }

        public static string AccountCodeStructure
        {
            get
            {
                return ResourceManager.GetString("AccountCodeStructure", resourceCulture);
            }
        }

        public static string AccountingDates
        {
            get
            {
                return ResourceManager.GetString("AccountingDates", resourceCulture);
            }
        }

        public static string AdminUserId
        {
            get
            {
                // Each read repeats the lookup, so changing Culture between two reads of a
                // property yields different text without any reset or refresh step.
                return ResourceManager.GetString("AdminUserId", resourceCulture);
            }
        }

        public static string All
        {
            get
            {
                return ResourceManager.GetString("All", resourceCulture);
            }
        }

        public static string BeforeMinDate
        {
            get
            {
                // BeforeMinDate and PastLastReportingDate are separate keys; neither is derived
                // from a shared date message.
                return ResourceManager.GetString("BeforeMinDate", resourceCulture);
            }
        }

        public static string Both
        {
            get
            {
                return ResourceManager.GetString("Both", resourceCulture);
            }
        }

        public static string CANCEL
        {
            get
            {
                // Keys are matched case-sensitively by default, so this upper-case CANCEL key is
                // distinct from any entry spelled Cancel.
                return ResourceManager.GetString("CANCEL", resourceCulture);
            }
        }

        public static string ChangePassword
        {
            get
            {
                return ResourceManager.GetString("ChangePassword", resourceCulture);
            }
        }

        public static string ChangePasswordException
        {
            get
            {
                // GetString throws InvalidOperationException when the entry under a key is not a
                // string, so entries read by these getters must hold text values.
                return ResourceManager.GetString("ChangePasswordException", resourceCulture);
            }
        }

        public static string CloseText
        {
            get
            {
                return ResourceManager.GetString("CloseText", resourceCulture);
            }
        }

        public static string CompareLabel
        {
            get
            {
                return ResourceManager.GetString("CompareLabel", resourceCulture);
            }
        }

        public static string ConfirmNewPassword
        {
            get
            {
                return ResourceManager.GetString("ConfirmNewPassword", resourceCulture);
            }
        }

        public static string ConfirmNewPasswordRequired
        {
            get
            {
                // Culture fallback runs per key: in a partly translated culture, this string and
                // ConfirmNewPassword can come from different languages if only one of them was
                // translated.
                return ResourceManager.GetString("ConfirmNewPasswordRequired", resourceCulture);
            }
        }

        public static string Continue
        {
            get
            {
                // Each getter reads the ResourceManager property rather than the field, so the
                // manager is created on demand even if Continue is the first label read.
                return ResourceManager.GetString("Continue", resourceCulture);
            }
        }

        public static string Cost
        {
            get
            {
                return ResourceManager.GetString("Cost", resourceCulture);
            }
        }

        public static string Create
        {
            get
            {
                // No label has a setter; wording changes and new languages are made in the
                // resource entries, with no change to this class.
                return ResourceManager.GetString("Create", resourceCulture);
            }
        }

        public static string CreateReports
        {
            get
            {
                return ResourceManager.GetString("CreateReports", resourceCulture);
            }
        }

        public static string CreateSpreadsheets
        {
            get
            {
                return ResourceManager.GetString("CreateSpreadsheets", resourceCulture);
            }
        }

        public static string Credit
        {
            get
            {
                return ResourceManager.GetString("Credit", resourceCulture);
            }
        }

        public static string CurrentAccountingPeriodDisplay
        {
            get
            {
                return ResourceManager.GetString("CurrentAccountingPeriodDisplay", resourceCulture);
            }
        }

        public static string Custom
        {
            get
            {
                return ResourceManager.GetString("Custom", resourceCulture);
            }
        }

        public static string DataSourceNotFound
        {
            get
            {
                // A stored empty value comes back as an empty string; null is returned only when
                // no culture along the fallback chain has this key.
                return ResourceManager.GetString("DataSourceNotFound", resourceCulture);
            }
        }

        public static string DateRangeFromLabel
        {
            get
            {
                return ResourceManager.GetString("DateRangeFromLabel", resourceCulture);
            }
        }

        public static string DateRangeLabel
        {
            get
            {
                // DateRangeLabel, DateRangeFromLabel and DateRangeToLabel are three separate
                // entries that share only the culture argument; a culture can translate some of
                // them and fall back for the rest.
                return ResourceManager.GetString("DateRangeLabel", resourceCulture);
            }
        }

        public static string DateRangeToLabel
        {
            get
            {
                return ResourceManager.GetString("DateRangeToLabel", resourceCulture);
            }
        }

        public static string DecimalPlaces
        {
            get
            {
                return ResourceManager.GetString("DecimalPlaces", resourceCulture);
            }
        }

        public static string DecimalPlacesMSG
        {
            get
            {
                // DecimalPlaces and DecimalPlacesMSG are two keys, and the suffix is matched
                // exactly as written.
                return ResourceManager.GetString("DecimalPlacesMSG", resourceCulture);
            }
        }

        public static string DefaultTitle
        {
            get
            {
                return ResourceManager.GetString("DefaultTitle", resourceCulture);
            }
        }

        public static string Delete
        {
            get
            {
                // Delete, like Save, Update, New and Create, is a plain lookup; even a key with
                // the same name in ReportLabels or SharedMessages would be a different entry,
                // because each class reads its own resource set.
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }

        public static string Description
        {
            get
            {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }

        public static string DownloadReportViewer
        {
            get
            {
                return ResourceManager.GetString("DownloadReportViewer", resourceCulture);
            }
        }

        public static string EndValueLabel
        {
            get
            {
                return ResourceManager.GetString("EndValueLabel", resourceCulture);
            }
        }

        public static string EnterServer
        {
            get
            {
                return ResourceManager.GetString("EnterServer", resourceCulture);
            }
        }

        public static string ErrorHeading
        {
            get
            {
                // ErrorHeading, RegistryAccessHeading and ReportAccessHeading are three separate
                // heading keys, each resolved with the same culture argument.
                return ResourceManager.GetString("ErrorHeading", resourceCulture);
            }
        }

        public static string FavoriteReports
        {
            get
            {
                // FavoriteReports, FavoriteReportsInfo and the two spreadsheet keys that follow
                // are four independent entries that share only a name prefix.
                return ResourceManager.GetString("FavoriteReports", resourceCulture);
            }
        }

        public static string FavoriteReportsInfo
        {
            get
            {
                return ResourceManager.GetString("FavoriteReportsInfo", resourceCulture);
            }
        }

        public static string FavoriteSpreadsheets
        {
            get
            {
                return ResourceManager.GetString("FavoriteSpreadsheets", resourceCulture);
            }
        }

        public static string FavoriteSpreadsheetsInfo
        {
            get
            {
                return ResourceManager.GetString("FavoriteSpreadsheetsInfo", resourceCulture);
            }
        }

        public static string Format
        {
            get
            {
                return ResourceManager.GetString("Format", resourceCulture);
            }
        }

        public static string FormatPDF
        {
            get
            {
                // FormatPDF, FormatRDL and FormatXLS each read their own key; a missing one
                // returns null rather than the text of the plain Format entry.
                return ResourceManager.GetString("FormatPDF", resourceCulture);
            }
        }

        public static string FormatRDL
        {
            get
            {
                return ResourceManager.GetString("FormatRDL", resourceCulture);
            }
        }

        public static string FormatXLS
        {
            get
            {
                return ResourceManager.GetString("FormatXLS", resourceCulture);
            }
        }

        public static string FormValidationErrors
        {
            get
            {
                return ResourceManager.GetString("FormValidationErrors", resourceCulture);
            }
        }

        public static string Global
        {
            get
            {
                return ResourceManager.GetString("Global", resourceCulture);
            }
        }

        public static string Group
        {
            get
            {
                return ResourceManager.GetString("Group", resourceCulture);
            }
        }

        public static string Help
        {
            get
            {
                return ResourceManager.GetString("Help", resourceCulture);
            }
        }

        public static string HighestAccount
        {
            get
            {
                return ResourceManager.GetString("HighestAccount", resourceCulture);
            }
        }

        public static string Identifier
        {
            get
            {
                return ResourceManager.GetString("Identifier", resourceCulture);
            }
        }

        public static string IdentifierNumber
        {
            get
            {
                // IdentifierNumber is looked up separately from Identifier, so the two can be
                // translated and changed independently.
                return ResourceManager.GetString("IdentifierNumber", resourceCulture);
            }
        }

        public static string IdentifiersNotFound
        {
            get
            {
                return ResourceManager.GetString("IdentifiersNotFound", resourceCulture);
            }
        }

        public static string InvalidDatasource
        {
            get
            {
                // InvalidDatasource here and DATASOURCE_INVALID_ERROR in SharedMessages are
                // different entries in different resource sets, so setting WebLabels.Culture
                // leaves the SharedMessages text in the thread's culture.
                return ResourceManager.GetString("InvalidDatasource", resourceCulture);
            }
        }

        public static string InvalidDate
        {
            get
            {
                return ResourceManager.GetString("InvalidDate", resourceCulture);
            }
        }

        public static string InvalidDateRange
        {
            get
            {
                // InvalidDate and InvalidDateRange are distinct keys; the range text is not built
                // from the single-date one.
                return ResourceManager.GetString("InvalidDateRange", resourceCulture);
            }
        }

        public static string LastYear
        {
            get
            {
                return ResourceManager.GetString("LastYear", resourceCulture);
            }
        }

        public static string Location
        {
            get
            {
                return ResourceManager.GetString("Location", resourceCulture);
            }
        }

        public static string Login
        {
            get
            {
                return ResourceManager.GetString("Login", resourceCulture);
            }
        }

        public static string LoginAuthError
        {
            get
            {
                // Login, LoginAuthError, LoginError, LoginException, LoginStatusLabel and
                // LoginStatusLabelAuth are six separate entries, each fetched only when its own
                // property is read.
                return ResourceManager.GetString("LoginAuthError", resourceCulture);
            }
        }

        public static string LoginError
        {
            get
            {
                return ResourceManager.GetString("LoginError", resourceCulture);
            }
        }

        public static string LoginException
        {
            get
            {
                return ResourceManager.GetString("LoginException", resourceCulture);
            }
        }

        public static string LoginStatusLabel
        {
            get
            {
                return ResourceManager.GetString("LoginStatusLabel", resourceCulture);
            }
        }

        public static string LoginStatusLabelAuth
        {
            get
            {
                return ResourceManager.GetString("LoginStatusLabelAuth", resourceCulture);
            }
        }

        public static string Logout
        {
            get
            {
                return ResourceManager.GetString("Logout", resourceCulture);
            }
        }

        public static string LowestAccount
        {
            get
            {
                // LowestAccount and HighestAccount are unrelated lookups despite their paired
                // names; nothing here checks that both exist.
                return ResourceManager.GetString("LowestAccount", resourceCulture);
            }
        }

        public static string ManageFavoriteReports
        {
            get
            {
                return ResourceManager.GetString("ManageFavoriteReports", resourceCulture);
            }
        }

        public static string ManageFavoriteSpreadsheets
        {
            get
            {
                return ResourceManager.GetString("ManageFavoriteSpreadsheets", resourceCulture);
            }
        }

        public static string MinusAccountingPeriodDisplay
        {
            get
            {
                // MinusAccountingPeriodDisplay is one of three period display keys, with
                // CurrentAccountingPeriodDisplay and NextAccountingPeriodDisplay, each read
                // independently.
                return ResourceManager.GetString("MinusAccountingPeriodDisplay", resourceCulture);
            }
        }

        public static string Miscellaneous
        {
            get
            {
                return ResourceManager.GetString("Miscellaneous", resourceCulture);
            }
        }

        public static string Name
        {
            get
            {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }

        public static string NameRequired
        {
            get
            {
                // NameRequired and RequiredReportName are different keys with overlapping wording
                // in their names; each is looked up on its own.
                return ResourceManager.GetString("NameRequired", resourceCulture);
            }
        }

        public static string New
        {
            get
            {
                return ResourceManager.GetString("New", resourceCulture);
            }
        }

        public static string NewPassword
        {
            get
            {
                return ResourceManager.GetString("NewPassword", resourceCulture);
            }
        }

        public static string NewPasswordCompare
        {
            get
            {
                // NewPasswordCompare, NewPassword and NewPasswordRequired share a prefix only, and
                // each resolves its own culture fallback.
                return ResourceManager.GetString("NewPasswordCompare", resourceCulture);
            }
        }

        public static string NewPasswordRequired
        {
            get
            {
                return ResourceManager.GetString("NewPasswordRequired", resourceCulture);
            }
        }

        public static string NextAccountingPeriodDisplay
        {
            get
            {
                return ResourceManager.GetString("NextAccountingPeriodDisplay", resourceCulture);
            }
        }

        public static string No
        {
            get
            {
                // No and Yes, at the end of the class, are independent keys; a culture that
                // defines one but not the other mixes languages between the pair.
                return ResourceManager.GetString("No", resourceCulture);
            }
        }

        public static string NoIdentifiersMessage
        {
            get
            {
                return ResourceManager.GetString("NoIdentifiersMessage", resourceCulture);
            }
        }

        public static string NoReportsToDisplay
        {
            get
            {
                return ResourceManager.GetString("NoReportsToDisplay", resourceCulture);
            }
        }

        public static string NoSpreadsheetsToDisplay
        {
            get
            {
                // NoReportsToDisplay and NoSpreadsheetsToDisplay are separate keys, so one can be
                // present in a culture while the other falls back.
                return ResourceManager.GetString("NoSpreadsheetsToDisplay", resourceCulture);
            }
        }

        public static string NotUsed
        {
            get
            {
                return ResourceManager.GetString("NotUsed", resourceCulture);
            }
        }

        public static string OK
        {
            get
            {
                // The key OK is upper-case and matches only an entry with the same casing.
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }

        public static string Optional
        {
            get
            {
                return ResourceManager.GetString("Optional", resourceCulture);
            }
        }

        public static string ParameterValueNotFound
        {
            get
            {
                return ResourceManager.GetString("ParameterValueNotFound", resourceCulture);
            }
        }

        public static string Password
        {
            get
            {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }

        public static string PasswordChangeComplete
        {
            get
            {
                return ResourceManager.GetString("PasswordChangeComplete", resourceCulture);
            }
        }

        public static string PasswordRequired
        {
            get
            {
                // PasswordRequired, NewPasswordRequired, ConfirmNewPasswordRequired,
                // UserIdRequired and ServerURLRequired each read a separate entry; no shared
                // required-field text is combined with a field name here.
                return ResourceManager.GetString("PasswordRequired", resourceCulture);
            }
        }

        public static string PastLastReportingDate
        {
            get
            {
                return ResourceManager.GetString("PastLastReportingDate", resourceCulture);
            }
        }

        public static string PeriodLabel
        {
            get
            {
                return ResourceManager.GetString("PeriodLabel", resourceCulture);
            }
        }

        public static string PreviousPeriod
        {
            get
            {
                return ResourceManager.GetString("PreviousPeriod", resourceCulture);
            }
        }

        public static string PublicReportText
        {
            get
            {
                return ResourceManager.GetString("PublicReportText", resourceCulture);
            }
        }

        public static string Publish
        {
            get
            {
                return ResourceManager.GetString("Publish", resourceCulture);
            }
        }

        public static string PublishedReports
        {
            get
            {
                return ResourceManager.GetString("PublishedReports", resourceCulture);
            }
        }

        public static string PublishedSpreadsheets
        {
            get
            {
                return ResourceManager.GetString("PublishedSpreadsheets", resourceCulture);
            }
        }

        public static string PublishReport
        {
            get
            {
                // Publish, PublishReport, PublishedReports and PublishedSpreadsheets are four keys
                // read separately through the same manager.
                return ResourceManager.GetString("PublishReport", resourceCulture);
            }
        }

        public static string RateCode
        {
            get
            {
                return ResourceManager.GetString("RateCode", resourceCulture);
            }
        }

        public static string RateCodeNumber
        {
            get
            {
                // RateCodeNumber is its own entry; it is not composed from RateCode at run time.
                return ResourceManager.GetString("RateCodeNumber", resourceCulture);
            }
        }

        public static string RateGroup
        {
            get
            {
                return ResourceManager.GetString("RateGroup", resourceCulture);
            }
        }

        public static string RateGroupsNotFound
        {
            get
            {
                return ResourceManager.GetString("RateGroupsNotFound", resourceCulture);
            }
        }

        public static string RatesNotFound
        {
            get
            {
                // RatesNotFound, RateGroupsNotFound and IdentifiersNotFound are parallel keys;
                // each must exist in a culture for that culture's text to appear.
                return ResourceManager.GetString("RatesNotFound", resourceCulture);
            }
        }

        public static string Recurring
        {
            get
            {
                return ResourceManager.GetString("Recurring", resourceCulture);
            }
        }

        public static string RegistryAccessHeading
        {
            get
            {
                return ResourceManager.GetString("RegistryAccessHeading", resourceCulture);
            }
        }

        public static string ReplaceExistingReport
        {
            get
            {
                return ResourceManager.GetString("ReplaceExistingReport", resourceCulture);
            }
        }

        public static string Report
        {
            get
            {
                return ResourceManager.GetString("Report", resourceCulture);
            }
        }

        public static string ReportAccessHeading
        {
            get
            {
                return ResourceManager.GetString("ReportAccessHeading", resourceCulture);
            }
        }

        public static string ReportCreated
        {
            get
            {
                // ReportCreated, ReportCreationFailed, ReportDeleted and ReportUpdated each read
                // their own key; a caller that shows one outcome triggers only that lookup.
                return ResourceManager.GetString("ReportCreated", resourceCulture);
            }
        }

        public static string ReportCreationFailed
        {
            get
            {
                return ResourceManager.GetString("ReportCreationFailed", resourceCulture);
            }
        }

        public static string ReportDeleted
        {
            get
            {
                return ResourceManager.GetString("ReportDeleted", resourceCulture);
            }
        }

        public static string ReportFileExistsMsg
        {
            get
            {
                return ResourceManager.GetString("ReportFileExistsMsg", resourceCulture);
            }
        }

        public static string ReportingPeriod
        {
            get
            {
                return ResourceManager.GetString("ReportingPeriod", resourceCulture);
            }
        }

        public static string ReportName
        {
            get
            {
                return ResourceManager.GetString("ReportName", resourceCulture);
            }
        }

        public static string ReportParameterPrompt
        {
            get
            {
                return ResourceManager.GetString("ReportParameterPrompt", resourceCulture);
            }
        }

        public static string ReportTitle
        {
            get
            {
                return ResourceManager.GetString("ReportTitle", resourceCulture);
            }
        }

        public static string ReportUpdated
        {
            get
            {
                return ResourceManager.GetString("ReportUpdated", resourceCulture);
            }
        }

        public static string ReportViewerNotFound
        {
            get
            {
                // Separate from SharedMessages.REPORT_VIEWER_NOT_FOUND_ERROR, which lives in
                // another resource set with its own manager and culture setting.
                return ResourceManager.GetString("ReportViewerNotFound", resourceCulture);
            }
        }

        public static string ReportViewerTitle
        {
            get
            {
                return ResourceManager.GetString("ReportViewerTitle", resourceCulture);
            }
        }

        public static string Required
        {
            get
            {
                return ResourceManager.GetString("Required", resourceCulture);
            }
        }

        public static string RequiredRateCode1
        {
            get
            {
                // The trailing 1 belongs to the key, so an entry named RequiredRateCode would not
                // be found here.
                return ResourceManager.GetString("RequiredRateCode1", resourceCulture);
            }
        }

        public static string RequiredReportName
        {
            get
            {
                return ResourceManager.GetString("RequiredReportName", resourceCulture);
            }
        }

        public static string Resource
        {
            get
            {
                return ResourceManager.GetString("Resource", resourceCulture);
            }
        }

        public static string RetrieveRegistryException
        {
            get
            {
                // RetrieveRegistryException and RegistryAccessHeading come from this class, while
                // SharedMessages.REGISTRY_ACCESS_ERROR is read from a different resource set under
                // its own Culture setting.
                return ResourceManager.GetString("RetrieveRegistryException", resourceCulture);
            }
        }

        public static string Return
        {
            get
            {
                return ResourceManager.GetString("Return", resourceCulture);
            }
        }

        public static string RunReport
        {
            get
            {
                return ResourceManager.GetString("RunReport", resourceCulture);
            }
        }

        public static string RunReports
        {
            get
            {
                // RunReports is a separate key from RunReport, as RunSpreadsheets is from
                // RunSpreadsheet, so singular and plural texts are stored and translated
                // independently.
                return ResourceManager.GetString("RunReports", resourceCulture);
            }
        }

        public static string RunSpreadsheet
        {
            get
            {
                return ResourceManager.GetString("RunSpreadsheet", resourceCulture);
            }
        }

        public static string RunSpreadsheets
        {
            get
            {
                return ResourceManager.GetString("RunSpreadsheets", resourceCulture);
            }
        }

        public static string Save
        {
            get
            {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }

        public static string ServerError
        {
            get
            {
                // ServerError here and GENERAL_WEB_ERROR in SharedMessages are unrelated lookups
                // in separate resource sets.
                return ResourceManager.GetString("ServerError", resourceCulture);
            }
        }

        public static string ServerURL
        {
            get
            {
                // ServerURL and ServerURLRequired keep the upper-case URL spelling in their keys,
                // which must match the stored names.
                return ResourceManager.GetString("ServerURL", resourceCulture);
            }
        }

        public static string ServerURLRequired
        {
            get
            {
                return ResourceManager.GetString("ServerURLRequired", resourceCulture);
            }
        }

        public static string Spreadsheet
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet", resourceCulture);
            }
        }

        public static string StartValueLabel
        {
            get
            {
                // StartValueLabel and EndValueLabel are independent lookups, far apart in the
                // class, and neither refers to the other.
                return ResourceManager.GetString("StartValueLabel", resourceCulture);
            }
        }

        public static string TransactionType
        {
            get
            {
                // TransactionType and Type are distinct keys; neither text is composed from the
                // other.
                return ResourceManager.GetString("TransactionType", resourceCulture);
            }
        }

        public static string TransIDEndLabel
        {
            get
            {
                return ResourceManager.GetString("TransIDEndLabel", resourceCulture);
            }
        }

        public static string TransIDStartLabel
        {
            get
            {
                // TransIDStartLabel pairs by name with TransIDEndLabel above, but each resolves
                // its own entry and fallback.
                return ResourceManager.GetString("TransIDStartLabel", resourceCulture);
            }
        }

        public static string Type
        {
            get
            {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }

        public static string UnassignedReports
        {
            get
            {
                return ResourceManager.GetString("UnassignedReports", resourceCulture);
            }
        }

        public static string UnknownError
        {
            get
            {
                // If no culture holds this key, callers get null here too; this class substitutes
                // no default text anywhere.
                return ResourceManager.GetString("UnknownError", resourceCulture);
            }
        }

        public static string Update
        {
            get
            {
                return ResourceManager.GetString("Update", resourceCulture);
            }
        }

        public static string UsageDates
        {
            get
            {
                // UsageDates and AccountingDates are two separate keys, and a caller that shows
                // both reads each one independently.
                return ResourceManager.GetString("UsageDates", resourceCulture);
            }
        }

        public static string User
        {
            get
            {
                return ResourceManager.GetString("User", resourceCulture);
            }
        }

        public static string UserId
        {
            get
            {
                // UserId and AdminUserId are distinct keys, looked up with no relation between
                // them.
                return ResourceManager.GetString("UserId", resourceCulture);
            }
        }

        public static string UserIdRequired
        {
            get
            {
                return ResourceManager.GetString("UserIdRequired", resourceCulture);
            }
        }

        public static string ViewPublishedGroups
        {
            get
            {
                return ResourceManager.GetString("ViewPublishedGroups", resourceCulture);
            }
        }

        public static string YearLabel
        {
            get
            {
                return ResourceManager.GetString("YearLabel", resourceCulture);
            }
        }

        public static string Yes
        {
            get
            {
                // Last label in the class; like every getter here, it passes the static
                // resourceCulture, so its language follows whatever Culture was last set.
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
