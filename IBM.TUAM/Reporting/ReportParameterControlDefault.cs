using System;
using System.Globalization;
using System.Reflection;

namespace IBM.TUAM.Reporting
{
    /// <summary>
    /// Base of the generic parameter control: the control's own value(s) (its public Values or Value
    /// property) are the value of its ParameterInfo.
    /// </summary>
    public class ReportParameterControlDefault : ReportParameterControl
    {
        /// <summary>
        /// Writes the control's value(s) into ParameterInfo: several joined with ",", a date as yyyy-MM-dd,
        /// nothing entered as no value.
        /// </summary>
        public override void SetValues()
        {
            if (ParameterInfo == null)
            {
                return;
            }
            string[] values = GetValues();
            for (int i = 0; i < values.Length; i++)
            {
                DateTime date;
                if (ParameterInfo.DataType == TypeCode.DateTime &&
                    (DateTime.TryParse(values[i], CultureInfo.CurrentCulture, DateTimeStyles.None, out date) ||
                     DateTime.TryParse(values[i], CultureInfo.InvariantCulture, DateTimeStyles.None, out date)))
                {
                    values[i] = date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                }
            }
            string value = ParameterInfo.MultiValue ? string.Join(",", values) : (values.Length > 0 ? values[0] : null);
            ParameterInfo.Value = string.IsNullOrEmpty(value) ? null : value;
        }

        private string[] GetValues()
        {
            PropertyInfo property = GetType().GetProperty("Values", typeof(string[]));
            if (property != null)
            {
                return (string[])property.GetValue(this, null) ?? new string[0];
            }
            property = GetType().GetProperty("Value", typeof(string));
            string value = (property == null) ? null : (string)property.GetValue(this, null);
            return (value == null) ? new string[0] : new string[] { value };
        }
    }
}
