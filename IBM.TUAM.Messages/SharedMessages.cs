/*
 * Serves error and status message texts as static properties that look up fixed keys in the
 * embedded resource set IBM.TUAM.Messages.SharedMessages. All properties go through the single
 * ResourceManager property, which builds its manager on first use, and all of them pass the shared
 * resourceCulture field. This class keeps its own manager and culture, so assigning
 * SharedMessages.Culture does not change what ReportLabels or WebLabels return.
 */
using System.Text;
using System.Reflection;
using System.Resources;
using System.Diagnostics;

namespace IBM.TUAM.Messages
{
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class SharedMessages
    {
        private static ResourceManager resourceMan;

        /// <summary>
        /// Null by default; while null, each GetString call takes the culture from the calling
        /// thread's CurrentUICulture.
        /// </summary>
        private static System.Globalization.CultureInfo resourceCulture;

        internal SharedMessages()
        {
        }

        /* This property returns the cached ResourceManager instance used by this class. */
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Lazy creation: no resource data is read until the first message is requested.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("IBM.TUAM.Messages.SharedMessages", typeof(SharedMessages).Assembly);
                    resourceMan = temp;
                }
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
                // The field is static, so the assigned culture applies to every thread that reads
                // these messages, not only the caller's; assigning null restores per-thread
                // culture selection.
                resourceCulture = value;
            }
        }

        public static string DATASOURCE_INVALID_ERROR
        {
            get
            {
                // Fallback example: with Culture null and a thread UI culture of fr-CA, the lookup
                // tries fr-CA, then fr, then the neutral resources, and returns the first match
                // found.
                return ResourceManager.GetString("DATASOURCE_INVALID_ERROR", resourceCulture);
            }
        }

        public static string DATASOURCE_INVALID_ORACLE_ERROR
        {
            get
            {
                // DATASOURCE_INVALID_ORACLE_ERROR and DATASOURCE_INVALID_ZOS_ERROR are their own
                // keys; a missing one returns null rather than the generic
                // DATASOURCE_INVALID_ERROR text.
                return ResourceManager.GetString("DATASOURCE_INVALID_ORACLE_ERROR", resourceCulture);
            }
        }

        public static string DATASOURCE_INVALID_ZOS_ERROR
        {
            get
            {
                return ResourceManager.GetString("DATASOURCE_INVALID_ZOS_ERROR", resourceCulture);
            }
        }

        public static string GENERAL_WEB_ERROR
        {
            get
            {
                return ResourceManager.GetString("GENERAL_WEB_ERROR", resourceCulture);
            }
        }

        public static string REGISTRY_ACCESS_ERROR
        {
            get
            {
                return ResourceManager.GetString("REGISTRY_ACCESS_ERROR", resourceCulture);
            }
        }

        public static string REPORTS_NOT_FOUND
        {
            get
            {
                return ResourceManager.GetString("REPORTS_NOT_FOUND", resourceCulture);
            }
        }

        public static string REPORT_ACCESS_ERROR
        {
            get
            {
                return ResourceManager.GetString("REPORT_ACCESS_ERROR", resourceCulture);
            }
        }

        public static string REPORT_DATASET_TOO_LARGE
        {
            get
            {
                // Text is returned exactly as stored; this class applies no formatting, so any
                // placeholders in the text must be filled by the caller.
                return ResourceManager.GetString("REPORT_DATASET_TOO_LARGE", resourceCulture);
            }
        }

        public static string REPORT_VIEWER_NOT_FOUND_ERROR
        {
            get
            {
                return ResourceManager.GetString("REPORT_VIEWER_NOT_FOUND_ERROR", resourceCulture);
            }
        }

        public static string SPREADSHEETS_NOT_FOUND
        {
            get
            {
                return ResourceManager.GetString("SPREADSHEETS_NOT_FOUND", resourceCulture);
            }
        }
    }
}
