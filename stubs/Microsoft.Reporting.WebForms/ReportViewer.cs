// Stand-in for Microsoft Report Viewer (renderer not rebuilt): it lays out the data it is given
// plainly and computes nothing.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.Reporting.WebForms
{
    /// <summary>Where a report is processed; the stand-in only keeps the value.</summary>
    public enum ProcessingMode
    {
        Local,
        Remote
    }

    /// <summary>The viewer control: renders its local report as an HTML fragment.</summary>
    public class ReportViewer : WebControl
    {
        private readonly LocalReport localReport = new LocalReport();

        /// <summary>Creates the viewer, rendered as a div.</summary>
        public ReportViewer()
            : base(HtmlTextWriterTag.Div)
        {
        }

        /// <summary>The processing mode (kept, not acted on).</summary>
        public ProcessingMode ProcessingMode { get; set; }

        /// <summary>The viewer's one local report.</summary>
        public LocalReport LocalReport
        {
            get { return localReport; }
        }

        /// <summary>Writes the local report's HTML.</summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            localReport.WriteHtml(writer);
        }
    }

    /// <summary>A named table handed to the report.</summary>
    public class ReportDataSource
    {
        /// <summary>Creates a data source of the given name and table.</summary>
        public ReportDataSource(string name, DataTable value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>The data set name.</summary>
        public string Name { get; set; }

        /// <summary>The data (a DataTable).</summary>
        public object Value { get; set; }
    }

    /// <summary>The data sources of a local report, in order.</summary>
    public class ReportDataSourceCollection : Collection<ReportDataSource>
    {
        internal ReportDataSourceCollection()
        {
        }
    }

    /// <summary>A report parameter and its value(s).</summary>
    public class ReportParameter
    {
        /// <summary>Creates a parameter with one value.</summary>
        public ReportParameter(string name, string value)
            : this(name, new[] { value })
        {
        }

        /// <summary>Creates a parameter with several values.</summary>
        public ReportParameter(string name, string[] values)
        {
            Name = name;
            Values = new StringCollection();
            if (values != null)
            {
                Values.AddRange(values);
            }
        }

        /// <summary>The parameter name.</summary>
        public string Name { get; set; }

        /// <summary>The parameter values.</summary>
        public StringCollection Values { get; private set; }
    }

    /// <summary>A rendering warning (the stand-in never reports any).</summary>
    public class Warning
    {
        internal Warning()
        {
        }

        /// <summary>The warning text.</summary>
        public string Message { get; private set; }
    }
}
