using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Xml;
using IBM.TUAM.Common;

namespace IBM.TUAM.Reporting
{
    /// <summary>
    /// A parameter of a report definition and the value the pages give it.
    /// </summary>
    public class ReportParameterInfo
    {
        private readonly ReportWrapper report;
        private readonly string name;
        private readonly TypeCode dataType;
        private readonly string prompt;
        private readonly bool visible;
        private readonly bool allowBlank;
        private readonly bool multiValue;
        private readonly string[] defaultValues;
        private readonly OrderedDictionary validValues = new OrderedDictionary();
        private string value;

        internal ReportParameterInfo(ReportWrapper report, XmlElement element, XmlNamespaceManager ns)
        {
            this.report = report;
            name = element.GetAttribute("Name");
            dataType = ToTypeCode(Text(element, "rd:DataType", ns));
            prompt = Text(element, "rd:Prompt", ns) ?? name;
            visible = !IsTrue(Text(element, "rd:Hidden", ns));
            allowBlank = IsTrue(Text(element, "rd:AllowBlank", ns));
            multiValue = IsTrue(Text(element, "rd:MultiValue", ns));

            List<string> defaults = new List<string>();
            foreach (XmlNode node in element.SelectNodes("rd:DefaultValue/rd:Values/rd:Value", ns))
            {
                defaults.Add(node.InnerText);
            }
            defaultValues = defaults.ToArray();

            foreach (XmlElement parameterValue in element.SelectNodes("rd:ValidValues/rd:ParameterValues/rd:ParameterValue", ns))
            {
                string validValue = Text(parameterValue, "rd:Value", ns) ?? string.Empty;
                validValues[Text(parameterValue, "rd:Label", ns) ?? validValue] = validValue;
            }
        }

        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// String, Int32 (RDL Integer), Double (Float), DateTime or Boolean.
        /// </summary>
        public TypeCode DataType
        {
            get { return dataType; }
        }

        public string Prompt
        {
            get { return prompt; }
        }

        /// <summary>
        /// False for a hidden parameter.
        /// </summary>
        public bool Visible
        {
            get { return visible; }
        }

        public bool AllowBlank
        {
            get { return allowBlank; }
        }

        public bool MultiValue
        {
            get { return multiValue; }
        }

        /// <summary>
        /// The first default value; null when there is none.
        /// </summary>
        public string Default
        {
            get { return HasDefault ? defaultValues[0] : null; }
        }

        public string[] DefaultValues
        {
            get { return defaultValues; }
        }

        public bool HasDefault
        {
            get { return defaultValues.Length > 0; }
        }

        /// <summary>
        /// The valid values, label to value, in the order of the definition.
        /// </summary>
        public OrderedDictionary ParamValidValues
        {
            get { return validValues; }
        }

        /// <summary>
        /// The value; several values of a multi-value parameter are joined with ",". Null means no value.
        /// </summary>
        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public bool HasValue
        {
            get { return value != null; }
        }

        /// <summary>
        /// A template parameter (a hidden one), set when a custom report is created.
        /// </summary>
        public bool IsTemplate
        {
            get { return !visible; }
        }

        /// <summary>
        /// ~/parameters/&lt;Name&gt;.ascx when the site has that control, else "".
        /// </summary>
        public string ControlUrl
        {
            get
            {
                string url = "~/parameters/" + name + ".ascx";
                return File.Exists(Configuration.MapPath(url)) ? url : string.Empty;
            }
        }

        /// <summary>
        /// The report the parameter belongs to.
        /// </summary>
        internal ReportWrapper Report
        {
            get { return report; }
        }

        /// <summary>
        /// The value as values: a multi-value parameter's value split on ",", else the value alone.
        /// </summary>
        internal string[] SplitValue()
        {
            if (value == null || (multiValue && value.Length == 0))
            {
                return new string[0];
            }
            return multiValue ? value.Split(',') : new string[] { value };
        }

        private static string Text(XmlNode node, string xpath, XmlNamespaceManager ns)
        {
            XmlNode child = node.SelectSingleNode(xpath, ns);
            return (child == null) ? null : child.InnerText;
        }

        private static bool IsTrue(string text)
        {
            return text != null && text.Trim().Equals("true", StringComparison.InvariantCultureIgnoreCase);
        }

        private static TypeCode ToTypeCode(string rdlType)
        {
            switch ((rdlType ?? string.Empty).Trim())
            {
                case "Integer": return TypeCode.Int32;
                case "Float": return TypeCode.Double;
                case "DateTime": return TypeCode.DateTime;
                case "Boolean": return TypeCode.Boolean;
                default: return TypeCode.String;
            }
        }
    }
}
