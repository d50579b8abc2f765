/*
 * Tests report definition loading, parameter controls, rendering and publishing against one small
 * definition that each test writes to its own temporary folder. A ReportWrapper parses the file
 * into ReportParameterInfo objects, controls and tests set their values, and a ReportViewerManager
 * loaded with that wrapper runs the data set, renders it or publishes it under the saved-reports
 * location. Because publishing writes each parameter's current value back as a default, the later
 * tests reopen published files and read those defaults back.
 */
using System;
using System.IO;
using System.Text;
using IBM.TUAM.Reporting;
using Xunit;

namespace IBM.TUAM.Tests
{
    /// <summary>
    /// Report definitions, parameter controls, the viewer's data sets and published reports.
    /// </summary>
    public class ReportingTests : IDisposable
    {
        /// <summary>
        /// The first test swaps the first namespace for the second, so both definition versions
        /// must parse to the same parameters.
        /// </summary>
        private const string Rdl2008 = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition";
        private const string Rdl2005 = "http://schemas.microsoft.com/sqlserver/reporting/2005/01/reportdefinition";

        /// <summary>
        /// The valid values list jsmith before admin while the defaults list admin first, so the
        /// tests can tell which order each collection keeps. Rate is both nullable and hidden, and
        /// Detail has no default.
        /// </summary>
        private const string TestReport = @"<?xml version=""1.0"" encoding=""utf-8""?>
<Report xmlns=""" + Rdl2008 + @""">
  <DataSets>
    <DataSet Name=""Users"">
      <Query>
        <CommandText>SELECT UserID, @n AS Number FROM CIMSUser WHERE UserID = ANY(@u) AND @d &lt; now() AND @t = 'x' ORDER BY UserID</CommandText>
        <QueryParameters>
          <QueryParameter Name=""@u""><Value>=Parameters!Users.Value</Value></QueryParameter>
          <QueryParameter Name=""@n""><Value>=Parameters!Count.Value</Value></QueryParameter>
          <QueryParameter Name=""@d""><Value>=Parameters!DateStart.Value</Value></QueryParameter>
          <QueryParameter Name=""@t""><Value>x</Value></QueryParameter>
        </QueryParameters>
      </Query>
    </DataSet>
  </DataSets>
  <ReportParameters>
    <ReportParameter Name=""Users"">
      <DataType>String</DataType>
      <DefaultValue><Values><Value>admin</Value><Value>jsmith</Value></Values></DefaultValue>
      <Prompt>Users</Prompt>
      <ValidValues><ParameterValues>
        <ParameterValue><Value>jsmith</Value><Label>Smith</Label></ParameterValue>
        <ParameterValue><Value>admin</Value><Label>Administrator</Label></ParameterValue>
      </ParameterValues></ValidValues>
      <MultiValue>true</MultiValue>
    </ReportParameter>
    <ReportParameter Name=""Count"">
      <DataType>Integer</DataType><DefaultValue><Values><Value>3</Value></Values></DefaultValue><Prompt>How many</Prompt>
    </ReportParameter>
    <ReportParameter Name=""DateStart""><DataType>DateTime</DataType><AllowBlank>true</AllowBlank><Prompt>From</Prompt></ReportParameter>
    <ReportParameter Name=""Rate""><DataType>Float</DataType><Nullable>true</Nullable><Hidden>true</Hidden></ReportParameter>
    <ReportParameter Name=""Detail""><DataType>Boolean</DataType><Prompt>Detail</Prompt></ReportParameter>
  </ReportParameters>
</Report>";

        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder and its own
        /// copy of the definition.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "tuam-reporting-" + Guid.NewGuid().ToString("N"));
        private readonly string reportFile;

        public ReportingTests()
        {
            Directory.CreateDirectory(folder);
            reportFile = Path.Combine(folder, "Test.rdl");
            File.WriteAllText(reportFile, TestReport, Encoding.UTF8);
        }

        public void Dispose()
        {
            // Recursive, so published copies in subfolders such as custom go with it.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ReadsTheParametersOfTheDefinition()
        {
            File.WriteAllText(Path.Combine(folder, "Test2005.rdl"), TestReport.Replace(Rdl2008, Rdl2005), Encoding.UTF8);
            foreach (string file in new[] { reportFile, Path.Combine(folder, "Test2005.rdl") })
            {
                ReportWrapper report = new ReportWrapper(file);
                Assert.Equal(file, report.ReportFile);
                Assert.Equal(Path.GetFileNameWithoutExtension(file), report.Name);
                // Parameters keep definition order.
                Assert.Equal(new[] { "Users", "Count", "DateStart", "Rate", "Detail" }, report.ReportParameterInfo.ConvertAll(p => p.Name));
                // Definition type names map to TypeCodes: Integer to Int32 and Float to Double.
                Assert.Equal(new[] { TypeCode.String, TypeCode.Int32, TypeCode.DateTime, TypeCode.Double, TypeCode.Boolean },
                    report.ReportParameterInfo.ConvertAll(p => p.DataType).ToArray());

                // Lookup ignores case.
                ReportParameterInfo users = report.GetReportParameterInfo("USERS");
                // A default alone does not count as a value, so HasValue stays false until
                // something is assigned.
                Assert.True(users.MultiValue && users.Visible && !users.IsTemplate && users.HasDefault && !users.HasValue);
                Assert.Equal(new[] { "admin", "jsmith" }, users.DefaultValues);
                // Valid values are keyed by label, not by value, and keep definition order.
                Assert.Equal(new object[] { "Smith", "Administrator" }, new System.Collections.ArrayList(users.ParamValidValues.Keys).ToArray());
                Assert.Equal("jsmith", users.ParamValidValues["Smith"]);

                ReportParameterInfo count = report.GetReportParameterInfo("Count");
                // Defaults come back as strings.
                Assert.Equal("3", count.Default);
                Assert.Equal("How many", count.Prompt);
                Assert.True(report.GetReportParameterInfo("DateStart").AllowBlank && !count.AllowBlank && !count.MultiValue);
                // Rate, nullable and hidden, counts as a template parameter and is not shown.
                Assert.True(report.GetReportParameterInfo("Rate").IsTemplate && !report.GetReportParameterInfo("Rate").Visible);
                Assert.False(report.GetReportParameterInfo("Detail").HasDefault);
                // An unknown name yields null rather than an exception.
                Assert.Null(report.GetReportParameterInfo("Missing"));
            }
            // Two wrappers of the same file still get different ids.
            Assert.NotEqual(new ReportWrapper(reportFile).UniqueId, new ReportWrapper(reportFile).UniqueId);
        }

        [Fact]
        public void ControlUrlNamesOnlyAnExistingControl()
        {
            // The control is looked up under the application base directory, in a parameters
            // folder, by parameter name. The finally block removes it so other tests see no
            // control.
            string control = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "parameters", "Count.ascx");
            Directory.CreateDirectory(Path.GetDirectoryName(control));
            File.WriteAllText(control, "<%@ Control %>");
            try
            {
                ReportWrapper report = new ReportWrapper(reportFile);
                Assert.Equal("~/parameters/Count.ascx", report.GetReportParameterInfo("Count").ControlUrl);
                // With no matching file the URL is an empty string, not null.
                Assert.Equal("", report.GetReportParameterInfo("Users").ControlUrl);
            }
            finally
            {
                File.Delete(control);
            }
        }

        [Fact]
        public void PublishedTemplateKeepsTemplateValuesAsDefaults()
        {
            ReportWrapper report = new ReportWrapper(reportFile);
            report.GetReportParameterInfo("Rate").Value = "2.5";
            report.GetReportParameterInfo("Count").Value = "7";
            // The custom folder does not exist yet when publishing writes into it.
            string published = Path.Combine(folder, "custom", "CT0001.rdl");
            report.PublishTemplateReport(published);

            ReportWrapper copy = new ReportWrapper(published);
            // The template parameter's value 2.5 becomes the copy's default, while Count keeps its
            // defined default 3 even though its value was 7.
            Assert.Equal("2.5", copy.GetReportParameterInfo("Rate").Default);
            Assert.Equal("3", copy.GetReportParameterInfo("Count").Default);
            Assert.False(copy.GetReportParameterInfo("Rate").HasValue);
        }

        /// <summary>
        /// Properties marked with the Report attribute, private ones included, name report
        /// parameters by property name.
        /// </summary>
        private class AttributeControl : ReportParameterControl
        {
            [Report]
            private DateTime DateStart { get { return new DateTime(2024, 2, 1); } }

            [Report]
            public int Count { get { return 12; } }

            /// <summary>
            /// The throwing getter shows that SetValues never reads a property whose name is not in
            /// the report.
            /// </summary>
            [Report]
            public string Missing { get { throw new InvalidOperationException("not a parameter of the report"); } }
        }

        private class ValuesControl : ReportParameterControlDefault
        {
            public string[] Values { get; set; }
        }

        [Fact]
        public void ParameterControlsWriteTheirValues()
        {
            ReportWrapper report = new ReportWrapper(reportFile);
            AttributeControl control = new AttributeControl { ParameterInfo = report.GetReportParameterInfo("DateStart") };
            // Attributed names come in declaration order, including names the report lacks.
            Assert.Equal(new[] { "DateStart", "Count", "Missing" }, control.ReportParameterNames);
            // The check goes by the report's parameters and ignores case: Rate is in the report
            // but not attributed, and Missing is attributed but not in the report.
            Assert.True(control.ContainsReportParameter("rate") && !control.ContainsReportParameter("Missing"));
            control.SetValues();
            // DateTime values are written as year-month-day, and the integer 12 becomes "12".
            Assert.Equal("2024-02-01", report.GetReportParameterInfo("DateStart").Value);
            Assert.Equal("12", report.GetReportParameterInfo("Count").Value);

            ValuesControl generic = new ValuesControl { ParameterInfo = report.GetReportParameterInfo("Users") };
            generic.Values = new[] { "admin", "jsmith" };
            generic.SetValues();
            // Several values are joined with commas.
            Assert.Equal("admin,jsmith", generic.ParameterInfo.Value);
            generic.Values = new string[0];
            generic.SetValues();
            // An empty array clears the value instead of storing an empty string.
            Assert.False(generic.ParameterInfo.HasValue);
            generic.ParameterInfo = report.GetReportParameterInfo("DateStart");
            // The date goes in as a culture-formatted string and comes out as 2024-03-05.
            generic.Values = new[] { new DateTime(2024, 3, 5).ToString() };
            generic.SetValues();
            Assert.Equal("2024-03-05", generic.ParameterInfo.Value);
        }

        /// <summary>
        /// The users argument is a comma-separated list that goes straight into the Users value.
        /// </summary>
        private ReportViewerManager LoadTestReport(string users)
        {
            TestEnvironment.UseRegistry();
            ReportWrapper report = new ReportWrapper(reportFile);
            report.GetReportParameterInfo("Users").Value = users;
            report.GetReportParameterInfo("Count").Value = "7";
            report.GetReportParameterInfo("DateStart").Value = "2024-01-31";
            ReportViewerManager manager = new ReportViewerManager();
            manager.LoadReport(report);
            return manager;
        }

        [Fact]
        public void ViewerRunsTheDataSetWithTheParameterValues()
        {
            // nobody matches no user, so only jsmith's row appears, with Count 7 in the Number
            // column. admin is a default but is left out because the value replaces the defaults.
            ReportViewerManager manager = LoadTestReport("jsmith,nobody");
            string mimeType, encoding, extension;
            string html = Encoding.UTF8.GetString(manager.RenderReport("html", out mimeType, out encoding, out extension));
            Assert.Equal("text/html", mimeType);
            Assert.Contains("<tr><td>jsmith</td><td>7</td></tr>", html);
            Assert.DoesNotContain("<td>admin</td>", html);
        }

        [Fact]
        public void PublishesIntoTheSavedReports()
        {
            ReportViewerManager manager = LoadTestReport("admin");
            // A random user name keeps runs from finding each other's files.
            string user = "test" + Guid.NewGuid().ToString("N");
            // Published files land under saved reports, then the first argument, user and the user
            // name, then the period folder, as the asserts below read them.
            string userFolder = Path.Combine(IBM.TUAM.Common.ConfigurationSettings.Current.LocationSavedReports, "reports", "user", user);
            try
            {
                foreach (string format in new[] { "rdl", "pdf", "xls" })
                {
                    // Each format must be absent before it is published and present after, so the
                    // rdl copy does not count as the pdf or xls.
                    Assert.False(manager.PublishedReportExists("reports", format, "user", user, "202401", "Users"));
                    manager.PublishReport("reports", format, "user", user, "202401", "Users");
                    Assert.True(manager.PublishedReportExists("reports", format, "user", user, "202401", "Users"));
                }
                Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(userFolder, "202401", "Users.pdf")));
                Assert.Contains("admin", File.ReadAllText(Path.Combine(userFolder, "202401", "Users.xls")));
                ReportWrapper published = new ReportWrapper(Path.Combine(userFolder, "202401", "Users.rdl"));
                // The published definition stores the values at publish time as its defaults.
                Assert.Equal(new[] { "admin" }, published.GetReportParameterInfo("Users").DefaultValues);
                Assert.Equal("2024-01-31", published.GetReportParameterInfo("DateStart").Default);
            }
            finally
            {
                Directory.Delete(userFolder, true);
            }
        }
    }
}
