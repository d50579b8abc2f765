using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using IBM.TUAM.Common;

namespace IBM.TUAM.Reporting
{
    /// <summary>
    /// A report definition (RDL 2005 or 2008) and the values of its parameters.
    /// </summary>
    public class ReportWrapper
    {
        private readonly string reportFile;
        private readonly XmlDocument definition = new XmlDocument();
        private readonly List<ReportParameterInfo> parameters = new List<ReportParameterInfo>();
        private readonly Guid uniqueId = Guid.NewGuid();
        private string name;

        /// <summary>
        /// Loads the report file: as given, else in the custom reports, else in the standard reports.
        /// </summary>
        public ReportWrapper(string reportFile)
        {
            this.reportFile = reportFile;
            name = Path.GetFileNameWithoutExtension(reportFile);
            definition.XmlResolver = null;
            definition.Load(FindReportFile(reportFile));
            XmlNamespaceManager ns = CreateNamespaceManager(definition);
            foreach (XmlElement element in SelectParameters(definition))
            {
                parameters.Add(new ReportParameterInfo(this, element, ns));
            }
        }

        /// <summary>
        /// The report's parameters, in the order of the definition.
        /// </summary>
        public List<ReportParameterInfo> ReportParameterInfo
        {
            get { return parameters; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// The report file as given to the constructor.
        /// </summary>
        public string ReportFile
        {
            get { return reportFile; }
        }

        public Guid UniqueId
        {
            get { return uniqueId; }
        }

        /// <summary>
        /// The parameter of that name (case-insensitive); null when the report has none.
        /// </summary>
        public ReportParameterInfo GetReportParameterInfo(string parameterName)
        {
            return parameters.Find(p => p.Name.Equals(parameterName, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Writes the definition with the value of each template parameter as its default.
        /// </summary>
        public void PublishTemplateReport(string path)
        {
            Save(path, true);
        }

        /// <summary>
        /// The report definition (RDL).
        /// </summary>
        internal XmlDocument Definition
        {
            get { return definition; }
        }

        /// <summary>
        /// Writes the definition with the parameter values as defaults (template parameters only, or all; then
        /// each such parameter is hidden, so that report.aspx runs the report with its default).
        /// </summary>
        internal void Save(string path, bool templatesOnly)
        {
            XmlDocument document = (XmlDocument)definition.CloneNode(true);
            XmlNamespaceManager ns = CreateNamespaceManager(document);
            XmlNodeList elements = SelectParameters(document);
            for (int i = 0; i < parameters.Count; i++)
            {
                ReportParameterInfo parameter = parameters[i];
                if (parameter.HasValue && (parameter.IsTemplate || !templatesOnly))
                {
                    SetDefault((XmlElement)elements[i], ns, parameter);
                    if (!templatesOnly)
                    {
                        XmlNode hidden = elements[i].SelectSingleNode("rd:Hidden", ns)
                            ?? elements[i].AppendChild(document.CreateElement("Hidden", document.DocumentElement.NamespaceURI));
                        hidden.InnerText = "true";
                    }
                }
            }
            string folder = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(folder);
            document.Save(path);
        }

        /// <summary>
        /// A namespace manager with prefix rd for the document's RDL namespace (2005 or 2008).
        /// </summary>
        internal static XmlNamespaceManager CreateNamespaceManager(XmlDocument document)
        {
            XmlNamespaceManager ns = new XmlNamespaceManager(document.NameTable);
            ns.AddNamespace("rd", document.DocumentElement.NamespaceURI);
            return ns;
        }

        private static XmlNodeList SelectParameters(XmlDocument document)
        {
            return document.SelectNodes("/rd:Report/rd:ReportParameters/rd:ReportParameter", CreateNamespaceManager(document));
        }

        /// <summary>
        /// Replaces the parameter's DefaultValue by its value(s), placed after DataType and Nullable.
        /// </summary>
        private static void SetDefault(XmlElement element, XmlNamespaceManager ns, ReportParameterInfo parameter)
        {
            string uri = element.NamespaceURI;
            XmlElement defaultValue = element.OwnerDocument.CreateElement("DefaultValue", uri);
            XmlElement values = element.OwnerDocument.CreateElement("Values", uri);
            defaultValue.AppendChild(values);
            foreach (string value in parameter.SplitValue())
            {
                values.AppendChild(element.OwnerDocument.CreateElement("Value", uri)).InnerText = value;
            }

            XmlNode old = element.SelectSingleNode("rd:DefaultValue", ns);
            if (old != null)
            {
                element.ReplaceChild(defaultValue, old);
                return;
            }
            XmlNode previous = element.SelectSingleNode("rd:Nullable", ns) ?? element.SelectSingleNode("rd:DataType", ns);
            element.InsertAfter(defaultValue, previous);
        }

        private static string FindReportFile(string reportFile)
        {
            string file = reportFile.Replace('\\', Path.DirectorySeparatorChar);
            if (File.Exists(file))
            {
                return file;
            }
            ConfigurationSettings settings = ConfigurationSettings.Current;
            string custom = Path.Combine(settings.LocationCustomReports, file);
            if (File.Exists(custom))
            {
                return custom;
            }
            string standard = Path.Combine(settings.LocationStandardReports, file);
            if (File.Exists(standard))
            {
                return standard;
            }
            throw new FileNotFoundException("Report file not found.", reportFile);
        }
    }
}
