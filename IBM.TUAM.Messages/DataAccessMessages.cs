/*
 * Maps fixed message keys to localized strings stored in an embedded resource set named
 * "IBM.TUAM.Messages.DataAccessMessages" in this class's own assembly. Every message property
 * forwards its key to one lazily built ResourceManager and passes the shared static culture, so
 * one setting of Culture changes the language of every later lookup. The one exception is
 * JAVA_CLASS, which returns a fixed string and never reads resources. No call order is required:
 * the first property read from any caller builds the manager. Callers only read strings and decide
 * themselves how to show or format them.
 */
using System.Text;
using System.Reflection;
using System.Resources;
using System.Diagnostics;

namespace IBM.TUAM.Messages
{
    /// <summary>
    /// The class holds only static members and exposes each message as a read-only property, so
    /// callers write DataAccessMessages.SOME_KEY and never build an instance. DebuggerNonUserCode
    /// makes the debugger step over these members by default, so a breakpoint placed inside a
    /// getter may not stop when "Just My Code" is enabled.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class DataAccessMessages
    {
        // Java class details
        public static string JAVA_CLASS
        {
            // This value is a literal in code and is not read from resources, so it stays the same
            // whatever Culture is set to. Changing it changes only what callers receive from
            // JAVA_CLASS; no lookup in this class uses it.
            get { return "com.ibm.taltavel.tuam.dataaccess.nls.DataAccessMessages"; }
        }

        /// <summary>
        /// Null until the ResourceManager getter first runs, then reused for the life of the
        /// process by every message property below.
        /// </summary>
        private static ResourceManager resourceMan;

        /// <summary>
        /// Null by default. A null culture passed to GetString makes the manager use the calling
        /// thread's CurrentUICulture, so each thread can see messages in its own UI language until
        /// Culture is set.
        /// </summary>
        private static System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// The internal constructor keeps code in other assemblies from creating instances; an
        /// instance would have no state of its own anyway, because both fields are static.
        /// </summary>
        internal DataAccessMessages()
        {
        }

        /* This property returns the cached ResourceManager instance used by this class. */
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            // Every message getter comes through here, so this is the single place that decides
            // which resource set the keys are read from.
            get
            {
                // Lazy creation means nothing is built unless a message is asked for. There is no
                // lock, so two threads making the first call at once may each build a manager and
                // the later assignment is the one kept; both are built from the same base name and
                // assembly.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // The base name must match the embedded resource name exactly, meaning
                    // namespace plus resource file name. If it does not, GetString throws
                    // MissingManifestResourceException on the first message read rather than
                    // returning null. The manager searches satellite assemblies for the culture
                    // and falls back to the neutral resources in this assembly.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("IBM.TUAM.Messages.DataAccessMessages", typeof(DataAccessMessages).Assembly);
                    resourceMan = temp;
                }
                // Returns the cached manager, so the cost of building it and locating resources is
                // paid once and not on every message read.
                return resourceMan;
            }
        }

        // Overrides the current thread's CurrentUICulture property for all resource lookups using this strongly typed resource class.
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            // Reading Culture returns exactly what was last set, or null if it was never set,
            // meaning thread UI culture is in effect.
            get
            {
                return resourceCulture;
            }
            // The field is static, so setting Culture affects every thread and every later message
            // read in the process, not only the caller. Setting it back to null restores
            // per-thread CurrentUICulture lookups. For example, with Culture set to fr-CA the
            // manager tries fr-CA, then fr, then the neutral resources.
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// The property name and the key string are spelled the same. The key string alone decides
        /// the lookup and must match an entry in the resource file exactly, including case.
        /// Renaming only the property leaves lookups working.
        /// </summary>
        public static string ACCCOUNT_CODE_ALREADY_EXISTS
        {
            get
            {
                // GetString returns null when no resource set in the fallback chain has this key,
                // so callers that format or concatenate the result receive null rather than an
                // exception for a missing entry.
                return ResourceManager.GetString("ACCCOUNT_CODE_ALREADY_EXISTS", resourceCulture);
            }
        }

        public static string ACCOUNT_CODE_NOT_FOUND
        {
            get
            {
                // Each getter looks the key up again on every read, so a change to Culture between
                // two reads of the same property can return two different languages.
                return ResourceManager.GetString("ACCOUNT_CODE_NOT_FOUND", resourceCulture);
            }
        }

        public static string ACCOUNTNAME_LENGTH_EXCEEDED
        {
            get
            {
                return ResourceManager.GetString("ACCOUNTNAME_LENGTH_EXCEEDED", resourceCulture);
            }
        }

        public static string ACCTCODE_LENGTH_EXCEEDED
        {
            get
            {
                // This getter and its neighbours differ only in the key passed to GetString, so
                // adding a message means adding a matching resource entry and one more getter of
                // this same shape.
                return ResourceManager.GetString("ACCTCODE_LENGTH_EXCEEDED", resourceCulture);
            }
        }

        public static string ACTIONCODES_LENGTH_EXCEEDED
        {
            get
            {
                return ResourceManager.GetString("ACTIONCODES_LENGTH_EXCEEDED", resourceCulture);
            }
        }

        public static string ALTACCTCODE_LENGTH_EXCEEDED
        {
            get
            {
                return ResourceManager.GetString("ALTACCTCODE_LENGTH_EXCEEDED", resourceCulture);
            }
        }

        public static string CANNOT_EXECUTE_SQLSTATEMENT_ERROR
        {
            get
            {
                // Nothing in this class fills in values: if the stored text has placeholders, the
                // caller must format it after reading, and an entry missing from the resources
                // reaches that caller as null.
                return ResourceManager.GetString("CANNOT_EXECUTE_SQLSTATEMENT_ERROR", resourceCulture);
            }
        }

        public static string CANNOT_LOAD_JDBC_DRIVER
        {
            get
            {
                return ResourceManager.GetString("CANNOT_LOAD_JDBC_DRIVER", resourceCulture);
            }
        }

        public static string CREATED_OBJECTS
        {
            get
            {
                return ResourceManager.GetString("CREATED_OBJECTS", resourceCulture);
            }
        }

        public static string CREATING_OBJECTS
        {
            get
            {
                return ResourceManager.GetString("CREATING_OBJECTS", resourceCulture);
            }
        }

        public static string DATAACCESS_OFFERING_RATE_EXISTS
        {
            get
            {
                // The key passes straight through with the current resourceCulture, so this
                // message follows the same fallback as every other property here.
                return ResourceManager.GetString("DATAACCESS_OFFERING_RATE_EXISTS", resourceCulture);
            }
        }

        public static string DATAACCESS_OFFERING_RATEGROUP_EXISTS
        {
            get
            {
                return ResourceManager.GetString("DATAACCESS_OFFERING_RATEGROUP_EXISTS", resourceCulture);
            }
        }

        public static string DATAACCESS_RATE_DESCRIPTION_MISSING
        {
            get
            {
                return ResourceManager.GetString("DATAACCESS_RATE_DESCRIPTION_MISSING", resourceCulture);
            }
        }

        public static string DATAACCESS_RATE_ID_MISSING
        {
            get
            {
                return ResourceManager.GetString("DATAACCESS_RATE_ID_MISSING", resourceCulture);
            }
        }

        public static string DATAACCESS_RATECODE_ALREADY_EXISTS
        {
            get
            {
                return ResourceManager.GetString("DATAACCESS_RATECODE_ALREADY_EXISTS", resourceCulture);
            }
        }

        public static string DATAACCESS_RATEGROUP_DESCRIPTION_MISSING
        {
            get
            {
                return ResourceManager.GetString("DATAACCESS_RATEGROUP_DESCRIPTION_MISSING", resourceCulture);
            }
        }

        public static string DATAACCESS_RATEGROUP_ID_MISSING
        {
            get
            {
                return ResourceManager.GetString("DATAACCESS_RATEGROUP_ID_MISSING", resourceCulture);
            }
        }

        public static string DATAACCESS_SUBSCRIPTION_OFFERING_EXISTS
        {
            get
            {
                return ResourceManager.GetString("DATAACCESS_SUBSCRIPTION_OFFERING_EXISTS", resourceCulture);
            }
        }

        public static string DATAACCESS_UNDEFINED_OFFERING
        {
            get
            {
                // An entry present in the neutral resources but missing in a satellite falls back
                // to the neutral text, so a partly translated satellite produces mixed-language
                // output rather than an error.
                return ResourceManager.GetString("DATAACCESS_UNDEFINED_OFFERING", resourceCulture);
            }
        }

        public static string DATAACCESS_UNDEFINED_OFFERING_RATE
        {
            get
            {
                return ResourceManager.GetString("DATAACCESS_UNDEFINED_OFFERING_RATE", resourceCulture);
            }
        }

        public static string DATAACCESS_UNDEFINED_OFFERING_RATEGROUP
        {
            get
            {
                return ResourceManager.GetString("DATAACCESS_UNDEFINED_OFFERING_RATEGROUP", resourceCulture);
            }
        }

        public static string DATAACCESS_UNDEFINED_RATECODE
        {
            get
            {
                return ResourceManager.GetString("DATAACCESS_UNDEFINED_RATECODE", resourceCulture);
            }
        }

        public static string DATAACCESS_UNDEFINED_RATEGROUP
        {
            get
            {
                return ResourceManager.GetString("DATAACCESS_UNDEFINED_RATEGROUP", resourceCulture);
            }
        }

        public static string DATAACCESS_UNDEFINED_SUBSCRIPTION
        {
            get
            {
                return ResourceManager.GetString("DATAACCESS_UNDEFINED_SUBSCRIPTION", resourceCulture);
            }
        }

        public static string DATABASE_INITIALIZATION_FAILED
        {
            get
            {
                // The lookup here is the same one every key uses, so a failure to find the
                // resource set appears the same way for every property.
                return ResourceManager.GetString("DATABASE_INITIALIZATION_FAILED", resourceCulture);
            }
        }

        public static string DATABASE_UPGRADE_FAILED
        {
            get
            {
                return ResourceManager.GetString("DATABASE_UPGRADE_FAILED", resourceCulture);
            }
        }

        public static string DATABASE_VERIFICATION_FAILED
        {
            get
            {
                return ResourceManager.GetString("DATABASE_VERIFICATION_FAILED", resourceCulture);
            }
        }

        public static string DATASOURCE_ACCESS_ERROR
        {
            get
            {
                return ResourceManager.GetString("DATASOURCE_ACCESS_ERROR", resourceCulture);
            }
        }

        public static string DATASOURCE_DOES_NOT_EXIST_ERROR
        {
            get
            {
                return ResourceManager.GetString("DATASOURCE_DOES_NOT_EXIST_ERROR", resourceCulture);
            }
        }

        public static string DATASOURCE_EXISTS_ERROR
        {
            get
            {
                return ResourceManager.GetString("DATASOURCE_EXISTS_ERROR", resourceCulture);
            }
        }

        public static string DB_DRIVER_NOT_MIN_VERSION
        {
            get
            {
                // Each read goes through the shared ResourceManager property, so a missing
                // embedded resource makes any getter throw MissingManifestResourceException, not
                // only the first one read.
                return ResourceManager.GetString("DB_DRIVER_NOT_MIN_VERSION", resourceCulture);
            }
        }

        public static string DBINFO_DRIVERNAME
        {
            get
            {
                // The key string must stay identical to the resource entry name; editing either
                // side alone makes GetString return null for this property.
                return ResourceManager.GetString("DBINFO_DRIVERNAME", resourceCulture);
            }
        }

        public static string DBINFO_DRIVERVERSION
        {
            get
            {
                return ResourceManager.GetString("DBINFO_DRIVERVERSION", resourceCulture);
            }
        }

        public static string DBINFO_PRODUCTNAME
        {
            get
            {
                return ResourceManager.GetString("DBINFO_PRODUCTNAME", resourceCulture);
            }
        }

        public static string DBINFO_PRODUCTVERSION
        {
            get
            {
                return ResourceManager.GetString("DBINFO_PRODUCTVERSION", resourceCulture);
            }
        }

        public static string DBSCHEMA_VALIDATION_FAILED
        {
            get
            {
                return ResourceManager.GetString("DBSCHEMA_VALIDATION_FAILED", resourceCulture);
            }
        }

        public static string DELETE_NOT_SUCCESSFUL_ERROR
        {
            get
            {
                return ResourceManager.GetString("DELETE_NOT_SUCCESSFUL_ERROR", resourceCulture);
            }
        }

        public static string DROPPED_OBJECTS
        {
            get
            {
                return ResourceManager.GetString("DROPPED_OBJECTS", resourceCulture);
            }
        }

        public static string DROPPING_OBJECTS
        {
            get
            {
                return ResourceManager.GetString("DROPPING_OBJECTS", resourceCulture);
            }
        }

        public static string EFFECTIVE_DATE_BEFORE_LOCK_DOWN
        {
            get
            {
                // Like the other getters, this one passes the shared static culture, so it
                // reflects whatever Culture was last set by any caller in the process.
                return ResourceManager.GetString("EFFECTIVE_DATE_BEFORE_LOCK_DOWN", resourceCulture);
            }
        }

        public static string EFFECTIVE_DATE_INVALID_FORMAT
        {
            get
            {
                return ResourceManager.GetString("EFFECTIVE_DATE_INVALID_FORMAT", resourceCulture);
            }
        }

        public static string EFFECTIVE_DATE_INVALID1
        {
            get
            {
                return ResourceManager.GetString("EFFECTIVE_DATE_INVALID1", resourceCulture);
            }
        }

        public static string EFFECTIVE_DATE_INVALID2
        {
            get
            {
                return ResourceManager.GetString("EFFECTIVE_DATE_INVALID2", resourceCulture);
            }
        }

        public static string EFFECTVIE_DATE_NOT_BLANK
        {
            get
            {
                // The key is passed to GetString exactly as written here, and the resource entry
                // must carry the identical spelling for the lookup to find text.
                return ResourceManager.GetString("EFFECTVIE_DATE_NOT_BLANK", resourceCulture);
            }
        }

        public static string EXECUTE_STATEMENTS_FAILED
        {
            get
            {
                return ResourceManager.GetString("EXECUTE_STATEMENTS_FAILED", resourceCulture);
            }
        }

        public static string EXECUTED_STATEMENTS
        {
            get
            {
                return ResourceManager.GetString("EXECUTED_STATEMENTS", resourceCulture);
            }
        }

        public static string EXECUTING_STATEMENTS
        {
            get
            {
                return ResourceManager.GetString("EXECUTING_STATEMENTS", resourceCulture);
            }
        }

        public static string EXPIRY_DATE_BEFORE_LOCK_DOWN
        {
            get
            {
                return ResourceManager.GetString("EXPIRY_DATE_BEFORE_LOCK_DOWN", resourceCulture);
            }
        }

        public static string EXPIRY_DATE_INVALID
        {
            get
            {
                return ResourceManager.GetString("EXPIRY_DATE_INVALID", resourceCulture);
            }
        }

        public static string EXPIRY_DATE_INVALID_FORMAT
        {
            get
            {
                // No caching of the string itself happens in this class: each property read makes
                // a new GetString call, and any caching is left to the ResourceManager.
                return ResourceManager.GetString("EXPIRY_DATE_INVALID_FORMAT", resourceCulture);
            }
        }

        public static string EXPIRY_DATE_NOT_BLANK
        {
            get
            {
                return ResourceManager.GetString("EXPIRY_DATE_NOT_BLANK", resourceCulture);
            }
        }

        public static string EXPORT_TABLES_FAILED
        {
            get
            {
                return ResourceManager.GetString("EXPORT_TABLES_FAILED", resourceCulture);
            }
        }

        public static string EXPORTED_TABLES
        {
            get
            {
                return ResourceManager.GetString("EXPORTED_TABLES", resourceCulture);
            }
        }

        public static string EXPORTING_TABLES
        {
            get
            {
                return ResourceManager.GetString("EXPORTING_TABLES", resourceCulture);
            }
        }

        public static string IMPORT_TABLES_FAILED
        {
            get
            {
                return ResourceManager.GetString("IMPORT_TABLES_FAILED", resourceCulture);
            }
        }

        public static string IMPORTED_TABLES
        {
            get
            {
                return ResourceManager.GetString("IMPORTED_TABLES", resourceCulture);
            }
        }

        public static string IMPORTING_TABLES
        {
            get
            {
                return ResourceManager.GetString("IMPORTING_TABLES", resourceCulture);
            }
        }

        public static string INITIALIZED_DATABASE
        {
            get
            {
                // Reading this before any Culture is set gives text in the calling thread's UI
                // language, because resourceCulture is still null.
                return ResourceManager.GetString("INITIALIZED_DATABASE", resourceCulture);
            }
        }

        public static string INITIALIZING_DATABASE
        {
            get
            {
                return ResourceManager.GetString("INITIALIZING_DATABASE", resourceCulture);
            }
        }

        public static string INSERT_NOT_SUCCESSFUL_ERROR
        {
            get
            {
                return ResourceManager.GetString("INSERT_NOT_SUCCESSFUL_ERROR", resourceCulture);
            }
        }

        public static string INVALID_MAPPING
        {
            get
            {
                return ResourceManager.GetString("INVALID_MAPPING", resourceCulture);
            }
        }

        public static string INVALID_PARAMETER
        {
            get
            {
                return ResourceManager.GetString("INVALID_PARAMETER", resourceCulture);
            }
        }

        public static string INVALID_PRORATION_MESSAGE_HEADER
        {
            get
            {
                return ResourceManager.GetString("INVALID_PRORATION_MESSAGE_HEADER", resourceCulture);
            }
        }

        public static string LABEL_ALTER
        {
            get
            {
                // This key follows the same single-line lookup as every message getter; only the
                // key string differs.
                return ResourceManager.GetString("LABEL_ALTER", resourceCulture);
            }
        }

        public static string LABEL_CREATE
        {
            get
            {
                return ResourceManager.GetString("LABEL_CREATE", resourceCulture);
            }
        }

        public static string LABEL_CUSTOM
        {
            get
            {
                return ResourceManager.GetString("LABEL_CUSTOM", resourceCulture);
            }
        }

        public static string LABEL_DROP
        {
            get
            {
                return ResourceManager.GetString("LABEL_DROP", resourceCulture);
            }
        }

        public static string LABEL_INDEX
        {
            get
            {
                return ResourceManager.GetString("LABEL_INDEX", resourceCulture);
            }
        }

        public static string LABEL_METADATA
        {
            get
            {
                return ResourceManager.GetString("LABEL_METADATA", resourceCulture);
            }
        }

        public static string LABEL_STANDARD
        {
            get
            {
                return ResourceManager.GetString("LABEL_STANDARD", resourceCulture);
            }
        }

        public static string LABEL_STOREDPROC
        {
            get
            {
                return ResourceManager.GetString("LABEL_STOREDPROC", resourceCulture);
            }
        }

        public static string LABEL_TABLE
        {
            get
            {
                return ResourceManager.GetString("LABEL_TABLE", resourceCulture);
            }
        }

        public static string LABEL_TRIGGER
        {
            get
            {
                return ResourceManager.GetString("LABEL_TRIGGER", resourceCulture);
            }
        }

        public static string LABEL_UPGRADE
        {
            get
            {
                return ResourceManager.GetString("LABEL_UPGRADE", resourceCulture);
            }
        }

        public static string LABEL_VIEW
        {
            get
            {
                return ResourceManager.GetString("LABEL_VIEW", resourceCulture);
            }
        }

        public static string LOADED_CONFIG_TABLE
        {
            get
            {
                // With Culture null, two threads that have different CurrentUICulture values can
                // read this property at the same moment and get different text.
                return ResourceManager.GetString("LOADED_CONFIG_TABLE", resourceCulture);
            }
        }

        public static string LOADING_CONFIG_TABLE
        {
            get
            {
                return ResourceManager.GetString("LOADING_CONFIG_TABLE", resourceCulture);
            }
        }

        public static string LOCK_DATE_INVALID_FORMAT
        {
            get
            {
                return ResourceManager.GetString("LOCK_DATE_INVALID_FORMAT", resourceCulture);
            }
        }

        public static string LOCK_DATE_NOT_BLANK
        {
            get
            {
                return ResourceManager.GetString("LOCK_DATE_NOT_BLANK", resourceCulture);
            }
        }

        public static string MAPPING_DIRECTION_NOT_BLANK
        {
            get
            {
                return ResourceManager.GetString("MAPPING_DIRECTION_NOT_BLANK", resourceCulture);
            }
        }

        public static string MAPPING_OBJECT_NOT_BLANK
        {
            get
            {
                return ResourceManager.GetString("MAPPING_OBJECT_NOT_BLANK", resourceCulture);
            }
        }

        public static string MAPPING_TYPE_NOT_BLANK
        {
            get
            {
                return ResourceManager.GetString("MAPPING_TYPE_NOT_BLANK", resourceCulture);
            }
        }

        public static string MAX_ROWS_EXCEED
        {
            get
            {
                return ResourceManager.GetString("MAX_ROWS_EXCEED", resourceCulture);
            }
        }

        public static string NUM_DELETED_RECORDS
        {
            get
            {
                return ResourceManager.GetString("NUM_DELETED_RECORDS", resourceCulture);
            }
        }

        public static string PARAMETER_REQUIRED
        {
            get
            {
                return ResourceManager.GetString("PARAMETER_REQUIRED", resourceCulture);
            }
        }

        public static string PROCESS_DEFINITION_ALREADY_EXISTS
        {
            get
            {
                return ResourceManager.GetString("PROCESS_DEFINITION_ALREADY_EXISTS", resourceCulture);
            }
        }

        public static string PROCESS_DEFINITION_NAME_NOT_BLANK
        {
            get
            {
                return ResourceManager.GetString("PROCESS_DEFINITION_NAME_NOT_BLANK", resourceCulture);
            }
        }

        public static string PROCESS_DEFINITION_NOT_FOUND
        {
            get
            {
                return ResourceManager.GetString("PROCESS_DEFINITION_NOT_FOUND", resourceCulture);
            }
        }

        public static string PROCESS_DEINFITION_MAPPINGS_ALREADY_EXISTS
        {
            get
            {
                // The key string is passed exactly as written and must match the resource entry
                // character for character; a property name with the same spelling has no effect on
                // the lookup.
                return ResourceManager.GetString("PROCESS_DEINFITION_MAPPINGS_ALREADY_EXISTS", resourceCulture);
            }
        }

        public static string PROCESS_MAPPING_ALREADY_EXISTS
        {
            get
            {
                return ResourceManager.GetString("PROCESS_MAPPING_ALREADY_EXISTS", resourceCulture);
            }
        }

        public static string PROCESS_MAPPING_NOT_FOUND
        {
            get
            {
                return ResourceManager.GetString("PROCESS_MAPPING_NOT_FOUND", resourceCulture);
            }
        }

        public static string PRORATE_PERCENT_INVALID
        {
            get
            {
                return ResourceManager.GetString("PRORATE_PERCENT_INVALID", resourceCulture);
            }
        }

        public static string PRORATE_PERCENT_NOT_BLANK
        {
            get
            {
                // A change in the resource text takes effect without touching this getter, because
                // the text is resolved at read time from the embedded resources.
                return ResourceManager.GetString("PRORATE_PERCENT_NOT_BLANK", resourceCulture);
            }
        }

        public static string PRORATION_DETAILS_TARGET_ACCOUNT_CODE_NOT_BLANK
        {
            get
            {
                return ResourceManager.GetString("PRORATION_DETAILS_TARGET_ACCOUNT_CODE_NOT_BLANK", resourceCulture);
            }
        }

        public static string PRORATION_HEADER_ALREADY_EXISTS
        {
            get
            {
                return ResourceManager.GetString("PRORATION_HEADER_ALREADY_EXISTS", resourceCulture);
            }
        }

        public static string PRORATION_HEADER_NOT_FOUND
        {
            get
            {
                return ResourceManager.GetString("PRORATION_HEADER_NOT_FOUND", resourceCulture);
            }
        }

        public static string PRORATION_TARGET_ALREADY_EXISTS
        {
            get
            {
                return ResourceManager.GetString("PRORATION_TARGET_ALREADY_EXISTS", resourceCulture);
            }
        }

        public static string RATE_CODE_NOT_BLANK
        {
            get
            {
                return ResourceManager.GetString("RATE_CODE_NOT_BLANK", resourceCulture);
            }
        }

        public static string RATECODE_LENGTH_EXCEEDED
        {
            get
            {
                return ResourceManager.GetString("RATECODE_LENGTH_EXCEEDED", resourceCulture);
            }
        }

        public static string RATETABLE_LENGTH_EXCEEDED
        {
            get
            {
                return ResourceManager.GetString("RATETABLE_LENGTH_EXCEEDED", resourceCulture);
            }
        }

        public static string REFRESHING_DATABASE_OBJECTS_LIST
        {
            get
            {
                return ResourceManager.GetString("REFRESHING_DATABASE_OBJECTS_LIST", resourceCulture);
            }
        }

        public static string SCHEMA_MISMATCH
        {
            get
            {
                return ResourceManager.GetString("SCHEMA_MISMATCH", resourceCulture);
            }
        }

        public static string SELECT_NOT_SUCCESSFUL_ERROR
        {
            get
            {
                return ResourceManager.GetString("SELECT_NOT_SUCCESSFUL_ERROR", resourceCulture);
            }
        }

        public static string SOURCE_HIGH_VALUE_NOT_BLANK
        {
            get
            {
                return ResourceManager.GetString("SOURCE_HIGH_VALUE_NOT_BLANK", resourceCulture);
            }
        }

        public static string SOURCE_LOW_VALUE_NOT_BLANK
        {
            get
            {
                return ResourceManager.GetString("SOURCE_LOW_VALUE_NOT_BLANK", resourceCulture);
            }
        }

        public static string SQL_STATE_42727
        {
            get
            {
                // The digits are part of the key and are matched literally like any other
                // characters; this class attaches no meaning to them and does not compare them
                // against anything.
                return ResourceManager.GetString("SQL_STATE_42727", resourceCulture);
            }
        }

        public static string SQL_STATE_54048
        {
            get
            {
                return ResourceManager.GetString("SQL_STATE_54048", resourceCulture);
            }
        }

        public static string SQL_STATE_56031
        {
            get
            {
                // Same lookup as the neighbouring SQL_STATE keys; each needs its own resource
                // entry, because GetString does no partial or pattern matching on keys.
                return ResourceManager.GetString("SQL_STATE_56031", resourceCulture);
            }
        }

        public static string TARGET_ACCOUNT_CODE_IDENT_VALUE_NOT_BLANK
        {
            get
            {
                return ResourceManager.GetString("TARGET_ACCOUNT_CODE_IDENT_VALUE_NOT_BLANK", resourceCulture);
            }
        }

        public static string UPDATE_NOT_SUCCESSFUL_ERROR
        {
            get
            {
                // Returns null rather than throwing when the resource sets are found but none of
                // them holds this key.
                return ResourceManager.GetString("UPDATE_NOT_SUCCESSFUL_ERROR", resourceCulture);
            }
        }

        public static string UPGRADE_NOT_NEEDED
        {
            get
            {
                return ResourceManager.GetString("UPGRADE_NOT_NEEDED", resourceCulture);
            }
        }

        public static string UPGRADED_DATABASE
        {
            get
            {
                return ResourceManager.GetString("UPGRADED_DATABASE", resourceCulture);
            }
        }

        public static string UPGRADING_DATABASE
        {
            get
            {
                // Last getter in the class; a new message added after it still needs the matching
                // key in the neutral resources so that every culture has fallback text.
                return ResourceManager.GetString("UPGRADING_DATABASE", resourceCulture);
            }
        }
    }
}
