/*
 * Supplies report label strings as static read-only properties, each reading one fixed key from
 * the embedded resource set IBM.TUAM.Messages.ReportLabels through a single ResourceManager
 * created on first use. Every getter passes the class's static culture, so a culture assigned
 * through Culture overrides the thread's UI culture for all of these labels. While that culture is
 * null, the calling thread's CurrentUICulture decides which language is returned.
 */
using System.Text;
using System.Reflection;
using System.Resources;
using System.Diagnostics;

namespace IBM.TUAM.Messages
{
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class ReportLabels
    {
        private static ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// Internal, so no code outside this assembly can create instances; all members are static
        /// anyway.
        /// </summary>
        internal ReportLabels()
        {
        }

        /* This property returns the cached ResourceManager instance used by this class. */
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // The base name has to equal the name of a resource embedded in this assembly;
                    // if none matches, the first GetString call throws
                    // MissingManifestResourceException instead of returning text.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("IBM.TUAM.Messages.ReportLabels", typeof(ReportLabels).Assembly);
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
                resourceCulture = value;
            }
        }

        public static string BILLING_PERIOD
        {
            get
            {
                // GetString returns null when neither the chosen culture, nor any of its parent
                // cultures, nor the neutral resources hold the key, so callers must cope with a
                // null label.
                return ResourceManager.GetString("BILLING_PERIOD", resourceCulture);
            }
        }

        public static string BLANK_ACCOUNT
        {
            get
            {
                return ResourceManager.GetString("BLANK_ACCOUNT", resourceCulture);
            }
        }

        public static string DATE_RANGE
        {
            get
            {
                return ResourceManager.GetString("DATE_RANGE", resourceCulture);
            }
        }

        public static string DATE_RANGE2
        {
            get
            {
                // DATE_RANGE2 is a separate key from DATE_RANGE; the suffix is part of the name,
                // and neither entry falls back to the other.
                return ResourceManager.GetString("DATE_RANGE2", resourceCulture);
            }
        }

        public static string INVOICE
        {
            get
            {
                return ResourceManager.GetString("INVOICE", resourceCulture);
            }
        }

        public static string REPORT_RUN_AT
        {
            get
            {
                return ResourceManager.GetString("REPORT_RUN_AT", resourceCulture);
            }
        }
    }
}
