/*
 * Drives a local-mode Report Viewer for one ReportWrapper. LoadReport comes first: it loads the
 * report definition into the viewer, runs each data set's query through DbHelper with parameters
 * built from the report's parameter values, and passes the resulting tables and parameter values
 * to the viewer. RenderReport then renders the loaded report. PublishReport writes it under the
 * saved-reports folder, either as rdl through ReportWrapper.Save or as rendered bytes.
 * CreateParameter and PublishReport read the report field that LoadReport sets.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Web.UI.WebControls;
using System.Xml;
using IBM.TUAM.Common;
using IBM.TUAM.Data;
using IBM.TUAM.Exceptions;
using Microsoft.Reporting.WebForms;

namespace IBM.TUAM.Reporting
{
    /// <summary>
    /// Runs a report's data sets on the reporting data source and shows, renders or publishes the report.
    /// </summary>
    public class ReportViewerManager
    {
        /// <summary>
        /// Matches a whole value of the form =Parameters!Name.Value, case-insensitively, with
        /// spaces allowed after = and at the end; group 1 is the name, so "=
        /// Parameters!StartDate.Value" gives StartDate. Other expressions, such as
        /// =Parameters!A.Label or a concatenation, don't match and are passed as literal text.
        /// </summary>
        private static readonly Regex parameterReference = new Regex(@"^=\s*Parameters!(\w+)\.Value\s*$", RegexOptions.IgnoreCase);

        // Typed WebControl, so that this class loads when the Report Viewer assembly does not.
        private readonly WebControl viewer;
        /// <summary>
        /// Null until LoadReport runs; CreateParameter and PublishReport dereference it.
        /// </summary>
        private ReportWrapper report;

        /// <summary>
        /// Creates the Report Viewer control; raises ReportViewerNotFoundException when its assembly can't be loaded.
        /// </summary>
        public ReportViewerManager()
        {
            // Only a missing or unloadable assembly becomes ReportViewerNotFoundException, with
            // the load error kept as the inner exception; any other exception from creating the
            // viewer passes through unchanged.
            try
            {
                viewer = CreateViewer();
            }
            catch (Exception e) when (e is FileNotFoundException || e is FileLoadException)
            {
                throw new ReportViewerNotFoundException(e);
            }
        }

        /// <summary>
        /// The Report Viewer control.
        /// </summary>
        public WebControl Viewer
        {
            get { return viewer; }
        }

        /// <summary>
        /// Runs each data set's query with the parameter values and hands the tables and parameters to the viewer.
        /// </summary>
        public void LoadReport(ReportWrapper report)
        {
            this.report = report;
            XmlDocument definition = report.Definition;
            // The rd prefix is bound to whatever RDL namespace the definition uses, so the XPath
            // below works for either version.
            XmlNamespaceManager ns = ReportWrapper.CreateNamespaceManager(definition);
            LocalReport localReport = ((ReportViewer)viewer).LocalReport;
            localReport.DisplayName = report.Name;
            // The viewer gets the in-memory definition as XML text, not the file on disk.
            localReport.LoadReportDefinition(new StringReader(definition.OuterXml));

            DbHelper helper = new DbHelper();
            // Data sets run in definition order; one without CommandText is skipped and gets no
            // data source.
            foreach (XmlElement dataSet in definition.SelectNodes("/rd:Report/rd:DataSets/rd:DataSet", ns))
            {
                XmlNode commandText = dataSet.SelectSingleNode("rd:Query/rd:CommandText", ns);
                if (commandText == null)
                {
                    continue;
                }
                List<DbParameter> parameters = new List<DbParameter>();
                foreach (XmlElement queryParameter in dataSet.SelectNodes("rd:Query/rd:QueryParameters/rd:QueryParameter", ns))
                {
                    XmlNode value = queryParameter.SelectSingleNode("rd:Value", ns);
                    // A QueryParameter without a Value element is passed as an empty string.
                    parameters.Add(CreateParameter(helper, queryParameter.GetAttribute("Name"), (value == null) ? string.Empty : value.InnerText));
                }
                DataTable table = helper.ExecuteDataTable(commandText.InnerText, parameters);
                // The table is registered under the data set's name, which is how the report's
                // regions find their data.
                localReport.DataSources.Add(new ReportDataSource(dataSet.GetAttribute("Name"), table));
            }

            List<ReportParameter> reportParameters = new List<ReportParameter>();
            foreach (ReportParameterInfo parameter in report.ReportParameterInfo)
            {
                // SplitValue gives no values for a parameter without a value, and splits a
                // multi-value parameter's joined value, so "a,b" becomes {"a","b"}.
                reportParameters.Add(new ReportParameter(parameter.Name, parameter.SplitValue()));
            }
            localReport.SetParameters(reportParameters);
        }

        /// <summary>
        /// Renders the report as "excel", "pdf" or else HTML.
        /// </summary>
        public byte[] RenderReport(string format, out string mimeType, out string encoding, out string extension)
        {
            // Matching ignores case: "excel" or "xls" gives Excel, "pdf" gives PDF, and anything
            // else, null included, gives HTML4.0; "XLS" renders as Excel.
            string renderFormat;
            switch ((format ?? string.Empty).ToLowerInvariant())
            {
                case "excel":
                case "xls":
                    renderFormat = "Excel";
                    break;
                case "pdf":
                    renderFormat = "PDF";
                    break;
                default:
                    renderFormat = "HTML4.0";
                    break;
            }
            string[] streams;
            Warning[] warnings;
            // Null device info leaves the renderer's defaults; the stream names and warnings are
            // discarded.
            return ((ReportViewer)viewer).LocalReport.Render(renderFormat, null, out mimeType, out encoding, out extension, out streams, out warnings);
        }

        /// <summary>
        /// Saves the report as rdl (the definition with the parameter values as defaults), pdf or xls in the
        /// published reports: &lt;reportType&gt;/&lt;location&gt;[/&lt;subLocation&gt;]/&lt;period&gt;/&lt;name&gt;.&lt;format&gt;.
        /// </summary>
        public void PublishReport(string reportType, string format, string location, string subLocation, string period, string name)
        {
            string path = PublishedReportPath(reportType, format, location, subLocation, period, name);
            // format must not be null, as it is dereferenced here and in PublishedReportPath. An
            // rdl is not rendered: Save(path, false) writes every parameter that has a value as
            // its default and marks it hidden.
            if (format.Equals("rdl", StringComparison.InvariantCultureIgnoreCase))
            {
                report.Save(path, false);
                return;
            }
            string mimeType;
            string encoding;
            string extension;
            byte[] content = RenderReport(format, out mimeType, out encoding, out extension);
            // The folder is created first because WriteAllBytes does not create directories; an
            // existing file at the path is overwritten.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, content);
        }

        /// <summary>
        /// True when a report of that type, format, location, period and name is published.
        /// </summary>
        public bool PublishedReportExists(string reportType, string format, string location, string subLocation, string period, string name)
        {
            // Uses the same path rule as PublishReport, so the lower-cased format is the extension
            // looked for.
            return File.Exists(PublishedReportPath(reportType, format, location, subLocation, period, name));
        }

        /// <summary>
        /// Kept separate and not inlined so that the ReportViewer type is resolved only when this
        /// method is compiled, inside the constructor's try, where a missing assembly can be
        /// caught.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static WebControl CreateViewer()
        {
            return new ReportViewer { ID = "ReportViewer1", ProcessingMode = ProcessingMode.Local };
        }

        private static string PublishedReportPath(string reportType, string format, string location, string subLocation, string period, string name)
        {
            // For reportType "Daily", location "East", no subLocation, period "P1", name "Usage"
            // and format "PDF", the path is <LocationSavedReports>/Daily/East/P1/Usage.pdf.
            string folder = Path.Combine(ConfigurationSettings.Current.LocationSavedReports, reportType, location);
            if (!string.IsNullOrEmpty(subLocation))
            {
                folder = Path.Combine(folder, subLocation);
            }
            return Path.Combine(folder, period, name + "." + format.ToLowerInvariant());
        }

        /// <summary>
        /// A query parameter: =Parameters!Name.Value is the report parameter's value converted by its type
        /// (a multi-value parameter's values as a string array), anything else a string.
        /// </summary>
        private DbParameter CreateParameter(DbHelper helper, string name, string valueText)
        {
            // Trimming before the match lets surrounding spaces still count as a reference; a
            // literal goes to the database untrimmed.
            Match match = parameterReference.Match(valueText.Trim());
            if (!match.Success)
            {
                return helper.CreateParameter(name, DbType.String, valueText);
            }
            ReportParameterInfo parameter = report.GetReportParameterInfo(match.Groups[1].Value);
            if (parameter == null)
            {
                // A reference to a parameter the report lacks fails the whole LoadReport instead
                // of sending an empty value.
                throw new InvalidOperationException(string.Format("Query parameter {0} refers to report parameter {1}, which the report does not have.", name, match.Groups[1].Value));
            }
            if (parameter.MultiValue)
            {
                // Multi-value parameters go as a string array typed Object, whatever their data
                // type, with no conversion of the items.
                return helper.CreateParameter(name, DbType.Object, parameter.SplitValue());
            }
            string value = parameter.Value;
            // No value gives a typed null. An empty value also gives null unless the parameter is
            // a String, so "" is null for an Integer parameter but stays "" for a String one.
            if (value == null || (value.Length == 0 && parameter.DataType != TypeCode.String))
            {
                return helper.CreateParameter(name, ToDbType(parameter.DataType), null);
            }
            switch (parameter.DataType)
            {
                // Dates are first read as yyyy-MM-dd, the form the parameter controls write, then
                // in the current culture; text neither reading accepts throws FormatException.
                case TypeCode.DateTime:
                    DateTime date;
                    if (!DateTime.TryParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                    {
                        date = DateTime.Parse(value, CultureInfo.CurrentCulture);
                    }
                    return helper.CreateParameter(name, DbType.DateTime, date);
                case TypeCode.Int32:
                    int number;
                    // Integers try the invariant culture first and fall back to the current
                    // culture, which throws on text neither accepts.
                    if (!int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                    {
                        number = int.Parse(value, CultureInfo.CurrentCulture);
                    }
                    return helper.CreateParameter(name, DbType.Int32, number);
                case TypeCode.Double:
                    double real;
                    // NumberStyles.Float has no thousands separator, so "1,5" fails the invariant
                    // read; under a culture with a decimal comma the fallback then gives 1.5.
                    if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out real))
                    {
                        real = double.Parse(value, CultureInfo.CurrentCulture);
                    }
                    return helper.CreateParameter(name, DbType.Double, real);
                case TypeCode.Boolean:
                    // bool.Parse accepts only true or false, in any case, once trimmed; other text
                    // throws FormatException.
                    return helper.CreateParameter(name, DbType.Boolean, bool.Parse(value.Trim()));
                default:
                    return helper.CreateParameter(name, DbType.String, value);
            }
        }

        /// <summary>
        /// Gives the DbType of a typed null; any type code besides the four listed, String
        /// included, maps to DbType.String.
        /// </summary>
        private static DbType ToDbType(TypeCode dataType)
        {
            switch (dataType)
            {
                case TypeCode.DateTime: return DbType.DateTime;
                case TypeCode.Int32: return DbType.Int32;
                case TypeCode.Double: return DbType.Double;
                case TypeCode.Boolean: return DbType.Boolean;
                default: return DbType.String;
            }
        }
    }
}
