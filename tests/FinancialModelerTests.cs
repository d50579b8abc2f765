/*
 * Drives the FinancialModeler web service through the site. Each call builds a SOAP envelope,
 * posts it with a Basic authorization header and reads back the method's Result element. Tests
 * cover password and intranet logins, saving, listing and deleting model files, calendar periods,
 * date factors, and rate totals and updates. They also cover accounts and data sources. Expected
 * figures are computed with direct SQL through DbHelper, and tests that change options or rates
 * restore them in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using IBM.TUAM.Data;
using Xunit;

namespace IBM.TUAM.Tests
{
    /// <summary>
    /// The FinancialModeler web service, called with SOAP through the site, with an intranet logon of the Windows
    /// accounts stand-in (stubs/WindowsAccounts/users.txt).
    /// </summary>
    public class FinancialModelerTests
    {
        /// <summary>
        /// Request parameters and result elements must carry this namespace, or the element lookups
        /// return null.
        /// </summary>
        private static readonly XNamespace ns = "http://tuam.example/FinancialModeler/";

        public FinancialModelerTests()
        {
            TestEnvironment.UseRegistry();
        }

        /// <summary>
        /// Calls log on as the admin intranet account unless CallAs is used.
        /// </summary>
        private static XElement Call(string method, params string[] nameValues) => CallAs("admin:winadmin", method, nameValues);

        /// <summary>
        /// Calls a web method with SOAP and an intranet logon (userid:password), as the FinancialModeler client does,
        /// and returns its result element.
        /// </summary>
        private static XElement CallAs(string logon, string method, params string[] nameValues)
        {
            // nameValues must hold name, value pairs, so its length is expected to be even.
            XElement call = new XElement(ns + method);
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                call.Add(new XElement(ns + nameValues[i], nameValues[i + 1]));
            }
            XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
            XElement envelope = new XElement(soap + "Envelope", new XElement(soap + "Body", call));
            using (WebClient client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
                // SOAP 1.1 takes the action as the namespace followed by the method name, in
                // quotes.
                client.Headers["SOAPAction"] = "\"" + ns.NamespaceName + method + "\"";
                // Basic authorization carries user:password as Base64; the service takes it as the
                // intranet logon.
                client.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(logon));
                client.Encoding = Encoding.UTF8;
                string xml = client.UploadString(TestEnvironment.SiteUrl + "FinancialModelerService.asmx", envelope.ToString());
                // If the response has no Result element, an empty one is returned, so callers read
                // missing children as null instead of checking.
                return XElement.Parse(xml).Descendants(ns + method + "Result").SingleOrDefault() ?? new XElement(ns + method + "Result");
            }
        }

        private static decimal Units(XElement rates, string code)
        {
            // Single throws unless exactly one rate has that code; TotalUnits is XML text, so it
            // is parsed with the invariant culture.
            XElement rate = rates.Elements(ns + "Rate").Single(r => (string)r.Element(ns + "Code") == code);
            return decimal.Parse((string)rate.Element(ns + "TotalUnits"), CultureInfo.InvariantCulture);
        }

        private static void IntranetAutoLogin(string value)
        {
            // Switches the IntranetAutoLogin option; the login test turns it on with Y and always
            // resets it to N.
            new DbHelper().ExecuteNonQuery("UPDATE CIMSConfigOptions SET PropertyValue = '" + value + "' WHERE PropertyName = 'IntranetAutoLogin'", new System.Data.Common.DbParameter[0]);
        }

        [Fact]
        public void LoginAndIntranetAutoLogin()
        {
            XElement admin = Call("Login", "userid", "admin", "password", "admin123");
            Assert.Equal("Ann Admin", (string)admin.Element(ns + "Name"));
            Assert.Equal("true", (string)admin.Element(ns + "HasAccess"));
            // A valid login without financial modeler access gives HasAccess false, and a wrong
            // password returns no user at all.
            Assert.Equal("false", (string)Call("Login", "userid", "jsmith", "password", "jsmith123").Element(ns + "HasAccess"));
            Assert.Null(Call("Login", "userid", "admin", "password", "wrong").Element(ns + "UserId"));
            // While auto login is off, AutoLogin identifies nobody.
            Assert.Null(Call("AutoLogin").Element(ns + "UserId"));
            IntranetAutoLogin("Y");
            try
            {
                XElement auto = Call("AutoLogin");
                Assert.Equal(new[] { "admin", "Ann Admin", "true" }, new[] { "UserId", "Name", "HasAccess" }.Select(e => (string)auto.Element(ns + e)));
                Assert.Equal("false", (string)CallAs("jsmith:winjsmith", "AutoLogin").Element(ns + "HasAccess"));
                // With auto login on, the header must carry the intranet password; the site
                // password is refused with 401, which WebClient raises as a WebException.
                WebException refused = Assert.Throws<WebException>(() => CallAs("admin:admin123", "AutoLogin"));
                Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)refused.Response).StatusCode);
            }
            finally
            {
                IntranetAutoLogin("N");
            }
        }

        [Fact]
        public void Models()
        {
            string folder = Path.Combine(TestEnvironment.SiteRoot, "data");
            // Four new IDs: admin's own model and another creator's shared one must be listed for
            // admin, the other creator's private one must not, and bare checks that the ../ prefix
            // is dropped.
            string own = Call("GetGUID").Value, shared = Call("GetGUID").Value, other = Call("GetGUID").Value, bare = Call("GetGUID").Value;
            Assert.Matches("^[0-9a-f]{32}$", own);
            Assert.Equal("true", Call("SaveModel", "id", own, "docText", "<model name=\"Mine\" shared=\"false\" creator=\"admin\"/>").Value);
            Call("SaveModel", "id", shared, "docText", "<model name=\"Shared\" shared=\"true\" creator=\"jsmith\"/>");
            Call("SaveModel", "id", other, "docText", "<model name=\"Private\" shared=\"false\" creator=\"jsmith\"/>");
            Call("SaveModel", "id", "../" + bare, "docText", "<model/>"); // an ID names a file of the data folder only
            Assert.True(File.Exists(Path.Combine(folder, own + ".xml")));
            Assert.True(File.Exists(Path.Combine(folder, bare + ".xml")));
            try
            {
                // No model may appear twice in the list.
                List<string> names = Call("GetSavedModelList", "userid", "admin").Elements(ns + "Model").Select(m => (string)m.Element(ns + "Name")).ToList();
                Assert.Contains("Mine", names);
                Assert.Contains("Shared", names);
                Assert.DoesNotContain("Private", names);
                Assert.Equal(names.Count, names.Distinct().Count());
            }
            finally
            {
                // Deleting with the ../ ID must remove the file of the same name in the data
                // folder, which is why the check uses Path.GetFileName.
                foreach (string id in new[] { own, shared, other, "../" + bare })
                {
                    Assert.Equal("true", Call("DeleteModel", "id", id).Value);
                    Assert.False(File.Exists(Path.Combine(folder, Path.GetFileName(id) + ".xml")));
                }
            }
        }

        [Fact]
        public void Calendar()
        {
            List<DateTime> ends = Call("GetCalendarPeriods").Elements(ns + "CalendarPeriod").Select(p => (DateTime)p.Element(ns + "EndDate")).ToList();
            // The first end date is the latest one not after a month from today, and the rest
            // follow newest first.
            Assert.True(ends[0] <= DateTime.Today.AddMonths(1) && ends[0].AddMonths(1) > DateTime.Today.AddMonths(1));
            Assert.Equal(ends.OrderByDescending(d => d), ends);
            List<XElement> years = Call("GetCalendar").Elements(ns + "Calendar").ToList();
            // The test calendar starts in 2023, with twelve periods in each year.
            Assert.Equal(2023, (int)years[0].Element(ns + "Year"));
            Assert.Equal(12, years[0].Element(ns + "Periods").Elements().Count());
        }

        [Fact]
        public void DateFactor()
        {
            // For the 31 days of January 2026 the expected factors are 1/31 for days, 7/31 for
            // weeks, 1 for months and 12 for years, compared to 10 decimal places.
            Func<string, decimal> factor = type => decimal.Parse(Call("GetDateFactor", "type", type, "startDate", "2026-01-01", "endDate", "2026-01-31").Value, CultureInfo.InvariantCulture);
            Assert.Equal(1m / 31, factor("Days"), 10);
            Assert.Equal(7m / 31, factor("Weeks"), 10);
            Assert.Equal(1m, factor("Months"), 10);
            Assert.Equal(12m, factor("Years"), 10);
        }

        [Fact]
        public void Rates()
        {
            Assert.Equal(6, Call("GetRateCodes").Elements(ns + "Rate").Count());
            DbHelper db = new DbHelper();
            // The end bound runs to the last second of March 31, so rows ending during that day
            // count too.
            decimal all = Convert.ToDecimal(db.ExecuteScalar("SELECT SUM(ResourceUnits) FROM CIMSSummary WHERE RateCode = 'CPUHRS' AND EndDate BETWEEN '2026-01-01' AND '2026-03-31 23:59:59'"));
            decimal outside10 = Convert.ToDecimal(db.ExecuteScalar("SELECT SUM(ResourceUnits) FROM CIMSSummary WHERE RateCode = 'CPUHRS' AND EndDate BETWEEN '2026-01-01' AND '2026-03-31 23:59:59' AND AccountCode NOT LIKE '10%'"));
            // Rate codes are separated by newlines, and each requested rate gets one element. The
            // accounts value 10 is expected to match the NOT LIKE '10%' total, and the first
            // quarter of 2025 gives zero.
            XElement rates = Call("GetRateCodeResources", "rates", "CPUHRS\nDISKGB", "accounts", "", "startDate", "2026-01-01", "endDate", "2026-03-31");
            Assert.Equal(2, rates.Elements().Count());
            Assert.Equal(all, Units(rates, "CPUHRS"));
            Assert.Equal(outside10, Units(Call("GetRateCodeResources", "rates", "CPUHRS", "accounts", "10", "startDate", "2026-01-01", "endDate", "2026-03-31"), "CPUHRS"));
            Assert.Equal(0m, Units(Call("GetRateCodeResources", "rates", "CPUHRS", "accounts", "10", "startDate", "2025-01-01", "endDate", "2025-03-31"), "CPUHRS"));

            try
            {
                // UpdateRates takes code, tab and value lines. One unknown code makes it return
                // false and change nothing, so CPUHRS keeps the earlier 1.5. The finally block
                // sets both rates to fixed values again.
                Assert.Equal("true", Call("UpdateRates", "ratesString", "CPUHRS\t1.5\nDISKGB\t2.5").Value);
                Assert.Equal(1.5m, Convert.ToDecimal(db.ExecuteScalar("SELECT RateValue FROM CIMSRate WHERE RateCode = 'CPUHRS'")));
                Assert.Equal("false", Call("UpdateRates", "ratesString", "CPUHRS\t9\nNOSUCHRATE\t1").Value);
                Assert.Equal(1.5m, Convert.ToDecimal(db.ExecuteScalar("SELECT RateValue FROM CIMSRate WHERE RateCode = 'CPUHRS'")));
            }
            finally
            {
                Call("UpdateRates", "ratesString", "CPUHRS\t0.50\nDISKGB\t0.005");
            }
        }

        [Fact]
        public void AccountsAndDataSources()
        {
            Assert.Contains(Call("GetAccountCodes").Elements(ns + "Account"), a => (string)a.Element(ns + "Code") == "101000001");
            XElement structure = Call("GetAccountCodeStructure", "userid", "admin");
            Assert.Equal("STANDARD", (string)structure.Element(ns + "Name"));
            // Levels come back in order; an unknown user still gets a Levels element, only with no
            // children.
            Assert.Equal(new[] { "1", "2", "3" }, structure.Element(ns + "Levels").Elements().Select(l => (string)l.Element(ns + "Level")));
            Assert.Empty(Call("GetAccountCodeStructure", "userid", "nobody").Element(ns + "Levels").Elements());
            Assert.Contains("TUAMDB", Call("DataSources").Elements().Select(e => e.Value));
        }
    }
}
