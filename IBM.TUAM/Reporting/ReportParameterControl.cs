using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Web.UI;
using IBM.TUAM.Common;

namespace IBM.TUAM.Reporting
{
    /// <summary>
    /// Base of the report parameter controls: each [ReportAttribute] property supplies the report
    /// parameter of the same name.
    /// </summary>
    public class ReportParameterControl : UserControl
    {
        private ReportParameterInfo parameterInfo;

        /// <summary>
        /// The page, as a TUAM page.
        /// </summary>
        public new IBM.TUAM.Web.UI.Page Page
        {
            get { return base.Page as IBM.TUAM.Web.UI.Page; }
        }

        public ConfigurationSettings ConfigSettings
        {
            get { return ConfigurationSettings.Current; }
        }

        /// <summary>
        /// The report parameter the control was loaded for.
        /// </summary>
        public ReportParameterInfo ParameterInfo
        {
            get { return parameterInfo; }
            set { parameterInfo = value; }
        }

        /// <summary>
        /// Names of the control's [ReportAttribute] properties.
        /// </summary>
        public List<string> ReportParameterNames
        {
            get { return ReportProperties().ConvertAll(p => p.Name); }
        }

        /// <summary>
        /// True when the report has a parameter of that name.
        /// </summary>
        public bool ContainsReportParameter(string name)
        {
            return parameterInfo != null && parameterInfo.Report.GetReportParameterInfo(name) != null;
        }

        /// <summary>
        /// Writes each [ReportAttribute] property's value into the report's parameter of that name.
        /// </summary>
        public virtual void SetValues()
        {
            if (parameterInfo == null)
            {
                return;
            }
            foreach (PropertyInfo property in ReportProperties())
            {
                ReportParameterInfo parameter = parameterInfo.Report.GetReportParameterInfo(property.Name);
                if (parameter != null)
                {
                    object value;
                    try
                    {
                        value = property.GetValue(this, null);
                    }
                    catch (TargetInvocationException)
                    {
                        // Nothing chosen (e.g. an empty list): the parameter keeps no value.
                        continue;
                    }
                    parameter.Value = (value is DateTime)
                        ? ((DateTime)value).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
                        : Convert.ToString(value, CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// The [ReportAttribute] properties, public or not, of the control's class and its bases.
        /// </summary>
        private List<PropertyInfo> ReportProperties()
        {
            List<PropertyInfo> properties = new List<PropertyInfo>();
            List<string> names = new List<string>();
            for (Type type = GetType(); type != null && type != typeof(ReportParameterControl); type = type.BaseType)
            {
                foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (property.IsDefined(typeof(ReportAttribute), true) && !names.Contains(property.Name))
                    {
                        names.Add(property.Name);
                        properties.Add(property);
                    }
                }
            }
            return properties;
        }
    }
}
