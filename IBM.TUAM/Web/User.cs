using System;
using System.Data;
using System.Data.Common;
using System.Net;
using System.Security.Principal;
using System.Web;
using System.Web.SessionState;
using IBM.TUAM.Common;
using IBM.TUAM.Data;
using IBM.TUAM.Messages;

namespace IBM.TUAM.Web
{
    /// <summary>
    /// The user of a web reporting session: principal and identity in one, kept in Session["User"].
    /// </summary>
    public class User : IPrincipal, IIdentity
    {
        private const string SessionKey = "User";

        private const string UserSql =
            "SELECT u.UserID, u.UserFullName, g.GroupID, g.AdminGroup, g.LastReportingDate, " +
            "(SELECT MIN(s.AccountStructureName) FROM CIMSUserGroupAccountStructure s WHERE s.GroupID = g.GroupID AND s.GroupDefault = 1) AS AccountStructureName " +
            "FROM CIMSUser u LEFT JOIN CIMSUserToUserGroup ug ON ug.UserID = u.UserID LEFT JOIN CIMSUserGroup g ON g.GroupID = ug.GroupID " +
            "WHERE u.UserID = @userid ORDER BY ug.GroupID LIMIT 1";

        private bool isAuthenticated;
        private string name = string.Empty;
        private string fullName = string.Empty;
        private string groupId = string.Empty;
        private bool isAdmin;
        private string accountStructure = string.Empty;
        private DateTime lastReportingDate = DateTime.MinValue;
        private string redirectUrl = "~/default.aspx";
        private HttpStatusCode httpStatusCode;
        private UserProfile profile;

        /// <summary>
        /// An anonymous user.
        /// </summary>
        private User()
        {
            profile = new UserProfile(string.Empty, string.Empty);
        }

        /// <summary>
        /// Checks the password (in the database, or with the TUAM server when UseLDAPinWWR is on) and loads the user.
        /// A successful logon becomes the session's user; a failed one returns an unauthenticated user.
        /// </summary>
        public static User Logon(string id, string password)
        {
            User user = new User();
            DataRow row;
            if (ConfigurationSettings.Current.UseLDAPinWWR)
            {
                user.httpStatusCode = Configuration.AuthenticateViaREST(Configuration.ServerUrl, id, password);
                row = (user.httpStatusCode == HttpStatusCode.OK) ? LoadUserRow(id, null) : null;
            }
            else
            {
                row = LoadUserRow(id, password ?? string.Empty);
                user.httpStatusCode = (row != null) ? HttpStatusCode.OK : HttpStatusCode.Unauthorized;
            }
            if (row == null)
            {
                return user;
            }

            user.isAuthenticated = true;
            user.name = row["UserID"].ToString().Trim();
            user.fullName = row["UserFullName"].ToString().Trim();
            user.groupId = row["GroupID"].ToString().Trim();
            user.isAdmin = row["AdminGroup"] != DBNull.Value && Convert.ToInt32(row["AdminGroup"]) == 1;
            user.accountStructure = row["AccountStructureName"].ToString().Trim();
            user.lastReportingDate = (row["LastReportingDate"] == DBNull.Value) ? DateTime.MinValue : Convert.ToDateTime(row["LastReportingDate"]);
            user.profile = new UserProfile(user.name, user.accountStructure);
            user.profile.Load();

            HttpContext context = HttpContext.Current;
            if (context != null)
            {
                if (context.Session != null)
                {
                    User current = context.Session[SessionKey] as User;
                    if (current != null)
                    {
                        user.redirectUrl = current.redirectUrl;
                    }
                    context.Session[SessionKey] = user;
                }
                context.User = user;
            }
            return user;
        }

        /// <summary>
        /// The user's row (id, full name, group, Admin role, structure, last reporting date); null when the
        /// user does not exist or, when a password is given, the password does not match.
        /// </summary>
        private static DataRow LoadUserRow(string id, string password)
        {
            DataTable user = (password == null) ? DataCollection.GetUserDataTable(id ?? string.Empty)
                : DataCollection.GetUserDataTable(id ?? string.Empty, password);
            if (user.Rows.Count == 0)
            {
                return null;
            }
            DbHelper db = new DbHelper();
            return db.ExecuteDataTable(UserSql, new[] { db.CreateParameter("userid", DbType.String, user.Rows[0]["UserID"]) }).Rows[0];
        }

        /// <summary>
        /// The session's user; a new anonymous user (kept in the session when there is one) when nobody logged on.
        /// </summary>
        internal static User Current
        {
            get
            {
                HttpContext context = HttpContext.Current;
                HttpSessionState session = (context == null) ? null : context.Session;
                User user = (session == null) ? null : session[SessionKey] as User;
                if (user == null)
                {
                    user = new User();
                    if (session != null)
                    {
                        session[SessionKey] = user;
                    }
                }
                return user;
            }
        }

        /// <summary>
        /// Changes the user's password; false, with the reason in result, when it can't be changed.
        /// </summary>
        public bool ChangePassword(string newPassword, out string result)
        {
            ConfigurationSettings settings = ConfigurationSettings.Current;
            if (!isAuthenticated || settings.UseLDAPinWWR || !settings.WebAllowPasswordChange || string.IsNullOrEmpty(newPassword))
            {
                result = WebLabels.ChangePasswordException;
                return false;
            }
            DbHelper db = new DbHelper();
            int count = db.ExecuteNonQuery("UPDATE CIMSUser SET Password = encode(sha256(convert_to(@password, 'UTF8')), 'hex') WHERE UserID = @userid", new[]
            {
                db.CreateParameter("password", DbType.String, newPassword),
                db.CreateParameter("userid", DbType.String, name)
            });
            result = (count == 1) ? string.Empty : WebLabels.ChangePasswordException;
            return count == 1;
        }

        /// <summary>
        /// Saves the profile, gives the session a new anonymous user and goes to the home page.
        /// </summary>
        public void Logout()
        {
            profile.Save();
            User anonymous = new User();
            HttpContext context = HttpContext.Current;
            if (context.Session != null)
            {
                context.Session[SessionKey] = anonymous;
            }
            context.User = anonymous;
            context.Response.Redirect("~/default.aspx");
        }

        public bool IsAuthenticated
        {
            get { return isAuthenticated; }
        }

        /// <summary>
        /// The user id; "" for an anonymous user.
        /// </summary>
        public string Name
        {
            get { return name; }
        }

        public string FullName
        {
            get { return fullName; }
        }

        /// <summary>
        /// The user's (first) group.
        /// </summary>
        public string GroupId
        {
            get { return groupId; }
        }

        /// <summary>
        /// The default account code structure of the user's group.
        /// </summary>
        public string AccountStructure
        {
            get { return accountStructure; }
        }

        /// <summary>
        /// The last reporting date of the user's group; DateTime.MinValue when it has none.
        /// </summary>
        public DateTime LastReportingDate
        {
            get { return lastReportingDate; }
        }

        /// <summary>
        /// Where to go after logon.
        /// </summary>
        public string RedirectUrl
        {
            get { return redirectUrl; }
            set { redirectUrl = value; }
        }

        /// <summary>
        /// The TUAM server's answer to the logon (HttpStatusCode.Unused when it could not be reached).
        /// </summary>
        public HttpStatusCode HttpStatusCode
        {
            get { return httpStatusCode; }
        }

        public UserProfile Profile
        {
            get { return profile; }
        }

        public string AuthenticationType
        {
            get { return "TUAM"; }
        }

        public IIdentity Identity
        {
            get { return this; }
        }

        /// <summary>
        /// "Admin" when the user's group is an admin group.
        /// </summary>
        public bool IsInRole(string role)
        {
            return isAdmin && "Admin".Equals(role, StringComparison.OrdinalIgnoreCase);
        }
    }
}
