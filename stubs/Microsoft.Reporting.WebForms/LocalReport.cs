// Stand-in for Microsoft Report Viewer (renderer not rebuilt): it lays out the data it is given
// plainly (title, parameters, one table per data source) and computes nothing.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Xml;

namespace Microsoft.Reporting.WebForms
{
    /// <summary>A report processed locally from the data sources and parameters it is given.</summary>
    public class LocalReport
    {
        private const string SpreadsheetNs = "urn:schemas-microsoft-com:office:spreadsheet";
        private const int LinesPerPage = 50;

        private readonly List<ReportParameter> parameters = new List<ReportParameter>();
        private readonly ReportDataSourceCollection dataSources = new ReportDataSourceCollection();
        private string definition;

        /// <summary>
        /// Internal in this stub, whereas Report Viewer's LocalReport has a public constructor.
        /// </summary>
        internal LocalReport()
        {
            DisplayName = string.Empty;
        }

        /// <summary>The report title.</summary>
        public string DisplayName { get; set; }

        /// <summary>The report's data, one table per data set, in order.</summary>
        public ReportDataSourceCollection DataSources
        {
            get { return dataSources; }
        }

        /// <summary>Keeps the report definition (RDL) text.</summary>
        public void LoadReportDefinition(TextReader definition)
        {
            // Only kept as text and never read again. Report Viewer parses the RDL and lays the
            // report out from it; here the layout is always title, parameters and one table per
            // data source.
            this.definition = definition.ReadToEnd();
        }

        /// <summary>Keeps the parameters, replacing those of the same names.</summary>
        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach (ReportParameter parameter in parameters)
            {
                int index = this.parameters.FindIndex(p => p.Name == parameter.Name);
                if (index >= 0)
                {
                    this.parameters[index] = parameter;
                }
                else
                {
                    this.parameters.Add(parameter);
                }
            }
        }

        /// <summary>Renders the report as "HTML4.0"/"HTML", "PDF" or "Excel".</summary>
        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding,
            out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            // deviceInfo is ignored, streams and warnings are always empty, and no check is made
            // that a definition was loaded. Report Viewer applies device info and fails when no
            // report definition has been specified.
            streams = new string[0];
            warnings = new Warning[0];
            switch ((format ?? string.Empty).ToUpperInvariant())
            {
                case "HTML4.0":
                case "HTML":
                    mimeType = "text/html";
                    encoding = "utf-8";
                    fileNameExtension = "html";
                    StringWriter html = new StringWriter(CultureInfo.InvariantCulture);
                    WriteHtml(html);
                    return new UTF8Encoding(false).GetBytes(html.ToString());
                case "PDF":
                    mimeType = "application/pdf";
                    encoding = null;
                    fileNameExtension = "pdf";
                    return RenderPdf();
                case "EXCEL":
                    mimeType = "application/vnd.ms-excel";
                    encoding = "utf-8";
                    fileNameExtension = "xls";
                    // Writes SpreadsheetML XML under an .xls extension, whereas Report Viewer's
                    // Excel format produces a binary Excel workbook.
                    return RenderExcel();
                default:
                    throw new ArgumentException("Unsupported rendering format: " + format, "format");
            }
        }

        /// <summary>Writes the report as an HTML fragment.</summary>
        internal void WriteHtml(TextWriter writer)
        {
            writer.WriteLine("<div class=\"report\">");
            writer.WriteLine("<h2>" + HttpUtility.HtmlEncode(DisplayName) + "</h2>");
            foreach (ReportParameter parameter in parameters)
            {
                writer.WriteLine("<p>" + HttpUtility.HtmlEncode(ParameterLine(parameter)) + "</p>");
            }
            foreach (ReportDataSource source in dataSources)
            {
                DataTable table = TableOf(source);
                writer.WriteLine("<h3>" + HttpUtility.HtmlEncode(source.Name) + "</h3>");
                writer.WriteLine("<table class=\"dataset\" border=\"1\">");
                writer.WriteLine(HtmlRow("th", HeaderCells(table)));
                foreach (DataRow row in table.Rows)
                {
                    writer.WriteLine(HtmlRow("td", row.ItemArray.Select(FormatValue)));
                }
                writer.WriteLine("</table>");
                if (table.Rows.Count == 0)
                {
                    writer.WriteLine("<p>No rows.</p>");
                }
            }
            writer.WriteLine("</div>");
        }

        private static string HtmlRow(string cellTag, IEnumerable<string> cells)
        {
            return "<tr>" + string.Concat(cells.Select(
                c => "<" + cellTag + ">" + HtmlCell(c) + "</" + cellTag + ">")) + "</tr>";
        }

        /// <summary>A cell's text; an address of the site's report page (a drill-down) is a link to it.</summary>
        private static string HtmlCell(string text)
        {
            string encoded = HttpUtility.HtmlEncode(text);
            return text.StartsWith("report.aspx?", StringComparison.OrdinalIgnoreCase)
                ? "<a href=\"" + encoded + "\" target=\"_blank\">" + encoded + "</a>" : encoded;
        }

        private byte[] RenderPdf()
        {
            List<string> lines = HeadLines().ToList();
            foreach (ReportDataSource source in dataSources)
            {
                lines.Add(string.Empty);
                lines.Add(source.Name ?? string.Empty);
                lines.AddRange(TableRows(TableOf(source)).Select(r => string.Join("  ", r.Select(FormatValue))));
            }

            int pageCount = (lines.Count + LinesPerPage - 1) / LinesPerPage;
            List<string> objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids ["
                    + string.Join(" ", Enumerable.Range(0, pageCount).Select(i => (4 + 2 * i) + " 0 R"))
                    + "] /Count " + pageCount + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"
            };
            for (int page = 0; page < pageCount; page++)
            {
                StringBuilder content = new StringBuilder("BT /F1 10 Tf 14 TL 40 764 Td\n");
                foreach (string line in lines.Skip(page * LinesPerPage).Take(LinesPerPage))
                {
                    content.Append("(").Append(PdfEscape(line)).Append(") '\n");
                }
                content.Append("ET");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792]"
                    + " /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * page) + " 0 R >>");
                objects.Add("<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream");
            }

            StringBuilder pdf = new StringBuilder("%PDF-1.4\n%\u00e2\u00e3\u00cf\u00d3\n");
            List<int> offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
            {
                pdf.Append(offset.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
            }
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n")
                .Append(xref).Append("\n%%EOF\n");
            // Every character is below 256 (see PdfEscape), so one byte per character keeps the offsets right.
            return pdf.ToString().Select(c => (byte)c).ToArray();
        }

        private static string PdfEscape(string text)
        {
            return string.Concat(text.Select(c => c == '(' || c == ')' || c == '\\' ? "\\" + c
                : c < ' ' ? " " : c > '\u00ff' ? "?" : c.ToString()));
        }

        private byte[] RenderExcel()
        {
            XmlWriterSettings settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true };
            IEnumerable<ReportDataSource> sheets = dataSources.Count > 0
                ? (IEnumerable<ReportDataSource>)dataSources : new[] { new ReportDataSource("Report", null) };
            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(stream, settings))
                {
                    writer.WriteProcessingInstruction("xml", "version=\"1.0\"");
                    writer.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                    writer.WriteStartElement(string.Empty, "Workbook", SpreadsheetNs);
                    writer.WriteAttributeString("xmlns", SpreadsheetNs);
                    writer.WriteAttributeString("xmlns", "ss", null, SpreadsheetNs);
                    foreach (ReportDataSource source in sheets)
                    {
                        writer.WriteStartElement(string.Empty, "Worksheet", SpreadsheetNs);
                        writer.WriteAttributeString("ss", "Name", SpreadsheetNs, SheetName(source.Name));
                        writer.WriteStartElement(string.Empty, "Table", SpreadsheetNs);
                        IEnumerable<IEnumerable<object>> head = HeadLines().Concat(new[] { string.Empty })
                            .Select(line => new[] { line });
                        foreach (IEnumerable<object> row in head.Concat(TableRows(TableOf(source))))
                        {
                            WriteExcelRow(writer, row);
                        }
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                return stream.ToArray();
            }
        }

        private static void WriteExcelRow(XmlWriter writer, IEnumerable<object> values)
        {
            writer.WriteStartElement(string.Empty, "Row", SpreadsheetNs);
            foreach (object value in values)
            {
                TypeCode code = value == null ? TypeCode.Empty : Type.GetTypeCode(value.GetType());
                bool number = code >= TypeCode.SByte && code <= TypeCode.Decimal
                    && !double.IsNaN(Convert.ToDouble(value)) && !double.IsInfinity(Convert.ToDouble(value));
                writer.WriteStartElement(string.Empty, "Cell", SpreadsheetNs);
                writer.WriteStartElement(string.Empty, "Data", SpreadsheetNs);
                writer.WriteAttributeString("ss", "Type", SpreadsheetNs, number ? "Number" : "String");
                writer.WriteString(FormatValue(value));
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>A data source name as an Excel sheet name (no \ / ? * [ ] :, at most 31 characters).</summary>
        private static string SheetName(string name)
        {
            string sheet = string.Concat((name ?? string.Empty).Select(c => "\\/?*[]:".IndexOf(c) >= 0 ? '_' : c));
            return sheet.Length == 0 ? "Sheet" : sheet.Substring(0, Math.Min(31, sheet.Length));
        }

        /// <summary>The title and one line per parameter.</summary>
        private IEnumerable<string> HeadLines()
        {
            return new[] { DisplayName ?? string.Empty }.Concat(parameters.Select(ParameterLine));
        }

        /// <summary>The header cells, then each row's values, or a "No rows." line.</summary>
        private static IEnumerable<IEnumerable<object>> TableRows(DataTable table)
        {
            yield return HeaderCells(table);
            foreach (DataRow row in table.Rows)
            {
                yield return row.ItemArray;
            }
            if (table.Rows.Count == 0)
            {
                yield return new[] { "No rows." };
            }
        }

        private static DataTable TableOf(ReportDataSource source)
        {
            return source.Value as DataTable ?? new DataTable();
        }

        private static IEnumerable<string> HeaderCells(DataTable table)
        {
            return table.Columns.Cast<DataColumn>().Select(c => c.ColumnName);
        }

        private static string ParameterLine(ReportParameter parameter)
        {
            return parameter.Name + ": " + string.Join(", ", parameter.Values.Cast<string>());
        }

        private static string FormatValue(object value)
        {
            if (value is DateTime)
            {
                return ((DateTime)value).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            return value == null || value is DBNull
                ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
