/*
 * Streams a saved report or spreadsheet file back to the browser, chosen by the type and path
 * query string values. ReportType picks a folder under the configured saved-reports location, and
 * ReportPath resolves the requested path inside that folder. Page_Load then sends the file with a
 * content type that MimeType builds from its extension. When no file is found, the page renders
 * its own markup instead.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.Configuration;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Profile;
    using IBM.TUAM.Reporting;
    using IBM.TUAM.Web.UI;
    using System.IO;
    using IBM.TUAM.Common;
    using IBM.TUAM.Data;
    using System.Text.RegularExpressions;
    using System.Web.Caching;
    using IBM.TUAM.Messages;
    using System.Xml;
    
    
    public class ReportDownload : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
        
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected ASP.global_asax ApplicationInstance {
            get {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// A rejected path also sends nothing, because ReportPath then returns an empty string, for
        /// which File.Exists is false.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e) {
            if ((System.IO.File.Exists(ReportPath) == false)) {
                return;
            }
            // Clearing the body and headers and then ending the response keeps the page markup out
            // of the file bytes.
            Response.Clear();
            Response.ClearHeaders();
            Response.ContentType = MimeType;
            Response.AddHeader("Content-Disposition", String.Format("inline;filename={0}", Server.UrlEncode(ReportName)));
            Response.WriteFile(ReportPath);
            Response.End();
        }
        
        /// <summary>
        /// Turns the file extension into a subtype by dropping its dot: sales.xls gives
        /// application/xls.
        /// </summary>
        private string MimeType {
            get {
                return String.Format("application/{0}", System.IO.Path.GetExtension(ReportPath).Substring(1));
            }
        }
        
        private string ReportName {
            get {
                return System.IO.Path.GetFileName(ReportPath);
            }
        }
        
        private string ReportPath {
            get {
                string reportTypePath = System.IO.Path.Combine(IBM.TUAM.Common.ConfigurationSettings.Current.LocationSavedReports, ReportType);
                string reportPath = Request.QueryString["path"];
                if ((reportPath != null)) {
                    // Keep the report inside the published reports of its type
                    reportPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(reportTypePath, reportPath.Replace('/', '\\')));
                    // The trailing separator shuts out sibling folders that share the prefix. With
                    // the folder C:\saved\reports, the path ..\reports2\x.pdf resolves to
                    // C:\saved\reports2\x.pdf and is refused, while sub/x.pdf becomes
                    // C:\saved\reports\sub\x.pdf and passes.
                    if (reportPath.StartsWith(System.IO.Path.GetFullPath(reportTypePath) + System.IO.Path.DirectorySeparatorChar)) {
                        return reportPath;
                    }
                }
                return "";
            }
        }
        
        /// <summary>
        /// Any type other than spreadsheets, in any letter case, and a missing type all map to the
        /// reports folder.
        /// </summary>
        private string ReportType {
            get {
                string reportType = Request.QueryString["type"];
                if (((reportType != null) 
                            && reportType.Equals("spreadsheets", StringComparison.InvariantCultureIgnoreCase))) {
                    return "spreadsheets";
                }
                else {
                    return "reports";
                }
            }
        }
    }
}
