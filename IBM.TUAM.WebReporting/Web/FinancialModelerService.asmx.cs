/*
 * Web service methods that back a financial modeling client: they check users, store model
 * documents, and serve calendar, rate, account and account-structure data. Model documents are
 * plain XML files in the site's ~/data folder. SaveModel writes them, GetSavedModelList reads the
 * root attributes name, shared and creator, and DeleteModel removes them; all three turn an id
 * into a file name the same way. Each database method creates its own DbHelper, runs one query and
 * maps the rows into the nested holder classes, which the web service layer serializes for the
 * caller. No state is kept between calls except the files on disk and the database.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Web.Services;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using IBM.TUAM.Common;
using IBM.TUAM.Data;

/// <summary>
/// Provides data and calculations
/// </summary>
[WebService(Namespace = "http://tuam.example/FinancialModeler/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
public class FinancialModelerService : System.Web.Services.WebService
{
    public FinancialModelerService () {
    }

    [WebMethod]
    public StringCollection DataSources() {
        return DataSource.GetDataSourceNames();
    }

    [WebMethod]
    public bool DeleteModel(string id) {
        // Path.GetFileName strips any directory part of the id, so the file always sits directly
        // in ~/data; for example an id of "a/b" becomes "b.xml".
        string filename = Path.Combine(Server.MapPath("~/data"), Path.GetFileName(id) + ".xml");

        // Any delete error is swallowed, so the result comes only from the existence check below;
        // an id whose file never existed also yields true.
        try { File.Delete(filename); } catch { }

        return !File.Exists(filename);
    }

    [WebMethod]
    public string GetGUID() {
        // The "N" format gives 32 hex digits with no hyphens, which can be used directly as a
        // model id and file name.
        return Guid.NewGuid().ToString("N");
    }

    [WebMethod]
    public CimsUser Login(string userid, string password)
    {
        CimsUser user;

        // Only the first matching row is used; column values are mapped the same way as in
        // AutoLogin.
        DataTable table = DataCollection.GetUserDataTable(userid, password);

        if (table.Rows.Count > 0)
        {
            // The user id is trimmed, and HasAccess is true only when the AllowFinModeler column's
            // text is exactly "9".
            user = new CimsUser(table.Rows[0]["UserID"].ToString().Trim(), table.Rows[0]["UserFullName"].ToString(),
                table.Rows[0]["AllowFinModeler"].ToString().Equals("9"));
        }
        else
        {
            // When no row matches, the caller gets a user with null id and name and HasAccess
            // false, not an error.
            user = new CimsUser();
        }

        return user;
    }

    [WebMethod]
    public CimsUser AutoLogin()
    {
        CimsUser user = new CimsUser();

        DbHelper helper = new DbHelper();
        // Auto login is switched on by the IntranetAutoLogin configuration row.
        string sqlText = "SELECT PropertyValue FROM cimsconfigoptions where PropertyName = 'IntranetAutoLogin'";

        bool intranetAutoLogin;

        try
        {
            // Any failure here, including a missing row whose null result makes ToString throw,
            // leaves auto login switched off.
            intranetAutoLogin = helper.ExecuteScalar(sqlText).ToString().Equals("Y");
        }
        catch
        {
            intranetAutoLogin = false;
        }

        // Both conditions are needed: the option must be "Y" and the LOGON_USER server variable,
        // which holds the name IIS authenticated, must not be an empty string.
        if (intranetAutoLogin && Context.Request.ServerVariables["LOGON_USER"] != "")
        {
            // The lookup here uses only the logon name, without a password; the row is mapped with
            // the same rules as in Login.
            DataTable table = DataCollection.GetUserDataTable(Context.Request.ServerVariables["LOGON_USER"]);

            if (table.Rows.Count > 0)
            {
                user = new CimsUser(table.Rows[0]["UserID"].ToString().Trim(), table.Rows[0]["UserFullName"].ToString(),
                    table.Rows[0]["AllowFinModeler"].ToString().Equals("9"));
            }
        }

        return user;
    }

    [WebMethod]
    public List<Model> GetSavedModelList(string userid)
    {
        List<Model> models = new List<Model>();

        XmlTextReader reader = null;
        // Every file in ~/data is scanned on each call; the result order follows the order
        // GetFiles returns.
        DirectoryInfo dir = new DirectoryInfo(Server.MapPath("~/data"));

        foreach (FileInfo file in dir.GetFiles())
        {
            // The extension check is exact and case-sensitive, so a file ending in ".XML" is
            // ignored.
            if (file.Extension == ".xml")
            {
                try
                {
                    reader = new XmlTextReader(file.OpenText());
                    // MoveToContent moves to the root element, so the attributes below are read
                    // from the root only.
                    reader.MoveToContent();

                    // Files whose root lacks any of the three attributes are left out instead of
                    // failing the call.
                    if (reader.GetAttribute("name") != null && reader.GetAttribute("shared") != null &&
                        reader.GetAttribute("creator") != null)
                    {
                        // A model is listed when it is shared or when the caller created it; both
                        // comparisons are exact and case-sensitive.
                        if (reader.GetAttribute("shared").Equals("true") || reader.GetAttribute("creator").Equals(userid))
                        {
                            // The id is the file name without ".xml", which matches the id that
                            // SaveModel and DeleteModel turn back into a path.
                            models.Add(new Model(reader.GetAttribute("name"), file.Name.Replace(".xml", ""),
                                reader.GetAttribute("creator"), reader.GetAttribute("shared").Equals("true")));
                        }
                    }
                }
                catch { }
                finally
                {
                    // Closing in finally releases each file even when it is malformed and the
                    // catch above skipped it.
                    if (reader != null) reader.Close();
                }
            }
        }

        return models;
    }

    [WebMethod]
    public bool SaveModel(string id, string docText)
    {
        bool ret = false;

        // The path is built the same way as in DeleteModel, so any directory part of the id is
        // ignored.
        string filename = Path.Combine(Server.MapPath("~/data"), Path.GetFileName(id) + ".xml");

        try
        {
            // CreateText overwrites an existing file. The text is stored as given without checks,
            // so GetSavedModelList lists it only if its root carries name, shared and creator.
            using (StreamWriter sw = File.CreateText(filename))
            {
                sw.Write(docText);
                sw.Flush();
                sw.Close();
            }

            ret = true;
        }
        catch(Exception e)
        {
            // Failures reach the caller as exceptions, not as a false result.
            throw e;
        }

        return ret;
    }

    [WebMethod]
    public List<CalendarPeriod> GetCalendarPeriods()
    {
        List<CalendarPeriod> calendar = new List<CalendarPeriod>();

        // Only periods that end no later than one month from today are returned, newest first.
        string sqlText = "SELECT Year, Period, PeriodBeginDate, PeriodEndDate FROM CIMSCalendar WHERE PeriodEndDate <= @currentDate ORDER BY Year DESC, Period DESC";

        DbHelper helper = new DbHelper();

        List<DbParameter> parameters = new List<DbParameter>();
        // DateTime.Today has no time part, so the cutoff is midnight at the start of the same
        // day-of-month in the next month.
        parameters.Add(helper.CreateParameter("@currentDate", DbType.DateTime, DateTime.Today.AddMonths(1)));

        DbDataReader reader = helper.ExecuteReader(sqlText, parameters);

        while (reader.Read())
        {
            calendar.Add(new CalendarPeriod(reader.GetInt32(0), reader.GetInt32(1), reader.GetDateTime( 2), 
                reader.GetDateTime(3)));
        }

        reader.Close();

        return calendar;
    }

    [WebMethod]
    public List<Calendar> GetCalendar()
    {
        List<Calendar> calendars = new List<Calendar>();
        // Sorting by Year is required, because the loop below starts a new Calendar only when the
        // year changes.
        string sqlText = "SELECT Year, Period, PeriodBeginDate, PeriodEndDate FROM CIMSCalendar ORDER BY Year, Period";
        Calendar calendar = null;

        DbHelper helper = new DbHelper();
        DbDataReader reader = helper.ExecuteReader(sqlText);

        while (reader.Read())
        {
            // Rows with years A, A, B produce two Calendar objects: one holding two periods and
            // one holding a single period.
            if (calendar == null || calendar.Year != reader.GetInt32(0))
            {
                calendar = new Calendar(reader.GetInt32(0));
                calendars.Add(calendar);
            }

            calendar.Add(new CalendarPeriod(reader.GetInt32(0), reader.GetInt32(1), reader.GetDateTime(2),
                reader.GetDateTime(3)));
        }

        reader.Close();

        return calendars;
    }

    [WebMethod]
    public decimal GetDateFactor(string type, DateTime startDate, DateTime endDate)
    {
        // add a day to the end date to include the day entered in the calculation
        endDate = endDate.AddDays(1);

        // determine the average number of days per month over the entire period
        decimal months = new decimal(0);
        decimal totalDays = new decimal(0);
        
        DateTime tempdate = startDate;
        // The span is taken after the end date was moved forward, so both end days count. A start
        // on the first day of a 31-day month and an end on its last day gives 31 days.
        TimeSpan timespan = new TimeSpan(endDate.Ticks - startDate.Ticks);

        // Each step adds the length of the month that contains tempdate. In the 31-day example the
        // loop runs once, so months is 1 and totalDays is 31. An end date before the start leaves
        // months at zero, and the division below throws DivideByZeroException.
        while (tempdate < endDate)
        {
            months++;
            totalDays += System.DateTime.DaysInMonth(tempdate.Year, tempdate.Month);

            tempdate = tempdate.AddMonths(1);
        }

        // determine total days based on average days per month
        decimal daysPerMonth = totalDays / months;
        // Only whole days count. In the example daysPerMonth is 31, monthDays is 1, yearDays is
        // 1/12 and weeks is 31/7.
        decimal monthDays = timespan.Days / daysPerMonth;
        decimal yearDays = monthDays / new decimal(12);
        decimal weeks = timespan.Days / new decimal(7);

        // Any type other than Weeks, Months or Years, including "Days", falls back to the day
        // count. The example therefore returns 1/31 for days, 7/31 for weeks, 1 for months and 12
        // for years.
        decimal miscDays = timespan.Days;

        if (type.Equals("Weeks", StringComparison.InvariantCultureIgnoreCase)) { miscDays = weeks; }
        else if (type.Equals("Months", StringComparison.InvariantCultureIgnoreCase)) { miscDays = monthDays; }
        else if (type.Equals("Years", StringComparison.InvariantCultureIgnoreCase)) { miscDays = yearDays; }
        
        // return the rate per day
        return 1 / miscDays;
    }

    [WebMethod]
    public List<Rate> GetRateCodeResources(string rates, string accounts, DateTime startDate, DateTime endDate)
    {
        DbHelper helper = new DbHelper();
        helper.CommandTimeout = 0;

        List<DbParameter> parameters = new List<DbParameter>();

        parameters.Add(helper.CreateParameter("@startdate", DbType.DateTime, startDate));
        // Adding 86399 seconds (one day minus one second) stretches a midnight end date to the
        // last second of that day, so summaries ending that day are included.
        parameters.Add(helper.CreateParameter("@enddate", DbType.DateTime, endDate.AddSeconds(86399.0)));

        // create parameterized list of rates
        string[] ratelist = rates.Split('\n');
        string sqlInRates = "";
        for (int i = 0; i < ratelist.Length; i++)
        {
            string rateparam = String.Format("@rate{0}", i + 1);

            sqlInRates += rateparam;
            if (i < ratelist.Length - 1)
                sqlInRates += ", ";

            parameters.Add(helper.CreateParameter(rateparam, DbType.String, ratelist[i]));
        }

        // create parameterized list of accounts to exclude
        string sqlInAccounts = "";
        // j advances only for non-empty account lines, so the @acct parameters are numbered
        // without gaps.
        int j = 1;

        foreach (string acct in accounts.Split('\n'))
        {
            if (acct.Length > 0)
            {
                string acctparam = String.Format("@acct{0}", j);

                // Each account is a prefix to exclude. The account "AB" gives "and
                // substring(S.accountCode,1,2) != @acct1", which drops every summary row whose
                // account code starts with AB.
                sqlInAccounts += String.Format("and substring(S.accountCode,1,{0}) != {1}\n", acct.Length, acctparam);

                parameters.Add(helper.CreateParameter(acctparam, DbType.String, acct));
                j++;
            }
        }

        // The account conditions go into the join's ON clause, not the WHERE clause. Excluded
        // summaries therefore drop out of the sum, but their rate code is still returned.
        string sqlText = String.Format(
@"
SELECT 
    R.RateCode, 
    max(RTRIM(SUBSTRING(R.Description, 1, 127))) as Description, 
    max(R.RateValue) as RateValue, 
    max(R.RateValue2) as RateValue2, 
    sum(S.ResourceUnits) as ResourceUnits
FROM CIMSRate R
LEFT OUTER JOIN CIMSSummary S 
    ON S.RateCode = R.RateCode
    AND S.RateTable = R.RateTable
    AND S.EndDate Between @startdate and @enddate
{1}
WHERE R.RateCode in ({0})
GROUP BY R.RateCode",
            sqlInRates, sqlInAccounts);

        List<Rate> rateCodes = new List<Rate>();

        DbDataReader reader = helper.ExecuteReader(sqlText, parameters);
        while (reader.Read())
        {
            // Columns that can be null after the outer join or in the rate table default to zero.
            // PerThousand is set only when RateValue2 is "M".
            rateCodes.Add(new Rate(reader.GetString(0).Trim(), reader.GetString(1), 
                reader.IsDBNull(2) ? new decimal(0) : reader.GetDecimal(2),
                !reader.IsDBNull(3) && reader.GetString(3).Equals("M"),
                reader.IsDBNull(4) ? new decimal(0) : reader.GetDecimal(4)));
        }
        reader.Close();

        return rateCodes;
    }

    [WebMethod]
    public List<Rate> GetRateCodes()
    {
        List<Rate> rateCodes = new List<Rate>();

        // DISTINCT covers all four columns, so a rate code whose rows differ in description or
        // values appears more than once.
        string sqlText = "SELECT Distinct RateCode, Description, RateValue, Ratevalue2 FROM CIMSRate ORDER BY RateCode";

        DbHelper helper = new DbHelper();
        DbDataReader reader = helper.ExecuteReader(sqlText);

        while (reader.Read())
        {
            // A null description becomes an empty string and a null rate value becomes zero;
            // TotalUnits stays zero.
            rateCodes.Add(new Rate(reader.GetString(0).Trim(), reader.IsDBNull(1) ? "" : reader.GetString(1),
                reader.IsDBNull(2) ? new decimal(0) : reader.GetDecimal(2),
                !reader.IsDBNull(3) && reader.GetString(3).Equals("M")));
        }

        reader.Close();

        return rateCodes;
    }

    [WebMethod]
    public List<Account> GetAccountCodes()
    {
        List<Account> accounts = new List<Account>();

        // DISTINCT covers both columns, so one code with two different names yields two entries.
        string sqlText = "SELECT Distinct AccountCode, AccountName FROM CIMSClient ORDER BY AccountCode";

        DbHelper helper = new DbHelper();
        DbDataReader reader = helper.ExecuteReader(sqlText);

        while (reader.Read())
        {
            // Codes are trimmed, and a null name becomes an empty string.
            accounts.Add(new Account(reader.GetString(0).Trim(), reader.IsDBNull(1) ? "" : reader.GetString(1)));
        }

        reader.Close();

        return accounts;
    }

    [WebMethod]
    public bool UpdateRates(string ratesString)
    {
        bool ret = false;

        string[] kv = new string[2];

        // number of rates in the string must be even (k,v)
        // if rates were loaded while some rates had trailing tabs/spaces
        // in the rate code, the string contains invalid rate codes
        string[] rates = ratesString.Split('\n');

        // Only rows in the STANDARD rate table are changed.
        string sqlText = "UPDATE CIMSRate SET RateValue = @rateValue WHERE RateTable = 'STANDARD' AND RateCode = @rateCode";

        DbHelper helper = new DbHelper();
        helper.CommandTimeout = 0;

        List<DbParameter> parameters = new List<DbParameter>();
        // The two parameters are created once and get new values for each line, so the same list
        // serves every update.
        parameters.Add(helper.CreateParameter("@rateValue", DbType.Decimal, 0));
        parameters.Add(helper.CreateParameter("@rateCode", DbType.String, ""));

        DbConnection conn = null;
        DbTransaction tran = null;
        int nrows;

        try
        {
            conn = helper.Connection;
            conn.Open();

            // All updates share one transaction, so either every rate changes or none does.
            tran = conn.BeginTransaction();

            for (int i = 0; i < rates.Length; i++)
            {
                // Each line must be "code<TAB>value". A line without a tab makes kv[1] throw, and
                // a value decimal.Parse cannot read also throws; both lead to the rollback below.
                kv = rates[i].Split(new char[] { '\t' });
                parameters[0].Value = decimal.Parse(kv[1]);
                parameters[1].Value = kv[0];

                nrows = helper.ExecuteNonQuery(conn, tran, sqlText, parameters);

                // A code that matches no STANDARD row counts as a failure and aborts the whole
                // batch.
                if (nrows < 1)
                    throw new Exception("Unable to update rate!");
            }

            tran.Commit();

            ret = true;
        }
        catch
        {
            // Any failure returns false after rolling back, so no partial update is left behind.
            ret = false;
            if (tran != null) tran.Rollback();
        }
        finally
        {
            conn.Close();
        }

        return ret;
    }

    [WebMethod]
    public AccountCodeStructure GetAccountCodeStructure(string userid)
    {
        AccountCodeStructure structure = new AccountCodeStructure();

        // The query follows the user to their groups, then to each group's default account
        // structure, then to its level rows, ordered by level.
        string sqlText = @"SELECT C.AccountStructureName, C.AccountLevel, C.StartPosition, C.AccountLength, C.AccountDescription
FROM CIMSUser U
INNER JOIN CIMSUserToUserGroup G
ON U.UserID = G.UserID
INNER JOIN CIMSUserGroupAccountStructure A
ON G.GroupID = A.GroupID
INNER JOIN CIMSConfigAccountLevel C
ON C.AccountStructureName = A.AccountStructureName
WHERE UPPER(RTRIM(U.UserID)) = @userid
and A.GroupDefault = 1 
ORDER BY C.AccountLevel";

        DbHelper helper = new DbHelper();

        List<DbParameter> parameters = new List<DbParameter>();
        // The id is normalized and upper-cased to match UPPER(RTRIM(U.UserID)). The lookup
        // therefore ignores case and any trailing spaces in the stored id.
        parameters.Add(helper.CreateParameter("@userid", DbType.String, userid.Normalize().ToUpper()));

        DbDataReader reader = helper.ExecuteReader(sqlText, parameters);

        while (reader.Read())
        {
            // If rows come from more than one default structure, the name ends up as the last one
            // seen and the levels of all of them are appended. No rows leave an empty name and an
            // empty level list.
            if (structure.Name != reader.GetString(0))
            {
                structure.Name = reader.GetString(0);
            }

            structure.Levels.Add(new AccountCodeStructureLevel(reader.GetInt32(1), reader.GetInt32(2),
                reader.GetInt32(3), reader.GetString(4)));
        }
        reader.Close();

        return structure;
    }

    #region Data Holder Classes

    /// <summary>
    /// Groups one year's periods, filled through Add in the order GetCalendar reads them.
    /// </summary>
    public class Calendar
    {
        private Int32 _year;
        private ArrayList _periods;

        public Calendar()
        {
            _periods = new ArrayList();
        }

        public Calendar(Int32 year)
        {
            _periods = new ArrayList();
            _year = year;
        }

        public Int32 Year
        {
            get { return _year; }
            set { _year = value; }
        }

        public void Add(CalendarPeriod item)
        {
            _periods.Add(item);
        }

        /// <summary>
        /// Gets/sets the periods property
        /// </summary>
        public CalendarPeriod[] Periods
        {
            // Returns a new array copied from the internal list each time, so changes to the
            // returned array do not reach the calendar.
            get { CalendarPeriod[] items = new CalendarPeriod[_periods.Count]; 
                _periods.CopyTo(items, 0); return items; }
            // The setter discards any value; periods can only be added through Add.
            set { }
        }
    }

    /// <summary>
    /// One row of the calendar table: a numbered period within a year and its begin and end dates.
    /// </summary>
    public class CalendarPeriod
    {
        Int32 _year;
        Int32 _period;
        DateTime _startDate;
        DateTime _endDate;

        public CalendarPeriod()
        {
        }

        public CalendarPeriod(Int32 year, Int32 period, DateTime startDate, DateTime endDate)
        {
            _year = year;
            _period = period;
            _startDate = startDate;
            _endDate = endDate;
        }

        /// <summary>
        /// Gets/sets the year property
        /// </summary>
        public Int32 Year
        {
            get { return _year; }
            set { _year = value; }
        }

        /// <summary>
        /// Gets/sets the period property
        /// </summary>
        public Int32 Period
        {
            get { return _period; }
            set { _period = value; }
        }

        /// <summary>
        /// Gets/sets the startDate property
        /// </summary>
        public DateTime StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        /// <summary>
        /// Gets/sets the endDate property
        /// </summary>
        public DateTime EndDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }
    }

    /// <summary>
    /// Describes a saved model file. ID is the file name without its extension; Name, Creator and
    /// Shared come from the root attributes.
    /// </summary>
    public class Model
    {
        private string _id, _name, _creator;
        private bool _shared;

        public Model()
        {
        }

        public Model(string name, string id, string creator, bool shared)
        {
            _name = name;
            _id = id;
            _creator = creator;
            _shared = shared;
        }

        /// <summary>
        /// Gets/sets the name property
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets/sets the ID property
        /// </summary>
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Gets/sets the creator property
        /// </summary>
        public string Creator
        {
            get { return _creator; }
            set { _creator = value; }
        }

        /// <summary>
        /// Gets/sets the shared property
        /// </summary>
        public bool Shared
        {
            get { return _shared; }
            set { _shared = value; }
        }
    }

    public class Account
    {
        private string _code, _name;

        public Account()
        {
        }

        public Account(string code, string name)
        {
            _code = code;
            _name = name;
        }
        /// <summary>
        /// Gets/sets the name property
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets/sets the code property
        /// </summary>
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }
    }

    /// <summary>
    /// A rate code with its value. PerThousand is set when RateValue2 is "M", and TotalUnits is the
    /// summed resource units, or zero when it was not requested.
    /// </summary>
    public class Rate
    {
        private string _code, _description;
        private decimal _value, _totalUnits;
        private bool _perThousand;

        /// <summary>
        /// Chains to the full constructor so that strings start empty, not null.
        /// </summary>
        public Rate():this("", "", 0, false, 0)
        {
        }

        public Rate(string code, string description, decimal value, bool perThousand)
            : this(code, description, value, perThousand, 0)
        {
        }

        public Rate(string code, string description, decimal value, bool perThousand, decimal totalUnits)
        {
            _code = code;
            _description = description;
            _value = value;
            _perThousand = perThousand;
            _totalUnits = totalUnits;
        }

        /// <summary>
        /// Gets/sets the description property
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Gets/sets the code property
        /// </summary>
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        /// <summary>
        /// Gets/sets the value property
        /// </summary>
        public decimal Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public decimal TotalUnits
        {
            get { return _totalUnits; }
            set { _totalUnits = value; }
        }

        /// <summary>
        /// Gets/sets the perThousand property
        /// </summary>
        public bool PerThousand
        {
            get { return _perThousand; }
            set { _perThousand = value; }
        }
    }

    /// <summary>
    /// The result of a login check. HasAccess stays false unless the user row allows the modeler.
    /// </summary>
    public class CimsUser
    {
        private string _userid, _name;
        private bool _access;

        public CimsUser()
        {
            _access = false;
        }

        public CimsUser(string id, string name, bool access)
        {
            _userid = id;
            _name = name;
            _access = access;
        }
        /// <summary>
        /// Gets/sets the userID
        /// </summary>
        public string UserId
        {
            get { return _userid; }
            set { _userid = value; }
        }

        /// <summary>
        /// Gets/sets the Name
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets/sets the hasAccess property
        /// </summary>
        public bool HasAccess
        {
            get { return _access; }
            set { _access = value; }
        }
    }

    public class AccountCodeStructure
    {
        private string _name;
        private AccountCodeStructureLevelList _levels;

        
        /// <summary>
        /// Chains to the named constructor so that Levels is never null and Name starts empty.
        /// </summary>
        public AccountCodeStructure():this("")
        {
        }

        public AccountCodeStructure(string name)
        {
            _name = name;
            _levels = new AccountCodeStructureLevelList();
        }

        /// <summary>
        /// Gets/sets the name property
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets/sets the levels property
        /// </summary>
        public AccountCodeStructureLevelList Levels
        {
            get { return _levels; }
            set { _levels = value; }
        }
    }

    /// <summary>
    /// A collection typed to AccountCodeStructureLevel over CollectionBase's untyped inner list.
    /// </summary>
    public class AccountCodeStructureLevelList : CollectionBase
    {
        public AccountCodeStructureLevelList()
        {
        }

        public AccountCodeStructureLevel this[int index]
        {
            get
            {
                // The cast throws InvalidCastException if an item of another type was put in
                // through the base class's IList interface.
                return (AccountCodeStructureLevel)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        public int Add(AccountCodeStructureLevel level)
        {
            return List.Add(level);
        }

        public int IndexOf(AccountCodeStructureLevel level)
        {
            return List.IndexOf(level);
        }

        public void Insert(int index, AccountCodeStructureLevel level)
        {
            List.Insert(index, level);
        }

        public void Remove(AccountCodeStructureLevel level)
        {
            List.Remove(level);
        }

        public bool Contains(AccountCodeStructureLevel level)
        {
            return List.Contains(level);
        }

    }

    /// <summary>
    /// One level of an account code structure: its level number, its start position and length
    /// within the account code as stored, and its description.
    /// </summary>
    public class AccountCodeStructureLevel
    {
        private int _startPosition, _length, _level;
        private string _description;

        public AccountCodeStructureLevel()
        {
        }

        public AccountCodeStructureLevel(int level, int startPosition, int length, string description)
        {
            _level = level;
            _startPosition = startPosition;
            _length = length;
            _description = description;
        }

        /// <summary>
        /// Gets/sets the description property
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Gets/sets the startPosition property
        /// </summary>
        public int StartPosition
        {
            get { return _startPosition; }
            set { _startPosition = value; }
        }

        /// <summary>
        /// Gets/sets the length property
        /// </summary>
        public int Length
        {
            get { return _length; }
            set { _length = value; }
        }

        /// <summary>
        /// Gets/sets the level property
        /// </summary>
        public int Level
        {
            get { return _level; }
            set { _level = value; }
        }
    }
    #endregion
}
