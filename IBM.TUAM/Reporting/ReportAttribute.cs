using System;

namespace IBM.TUAM.Reporting
{
    /// <summary>
    /// Marks a property of a parameter control that supplies the report parameter of the same name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ReportAttribute : Attribute
    {
    }
}
