/*
 * Drives the shared page frame: the main menu's login/logout entry and a context help link looked
 * up in an XML help map. Page_Load switches the first menu item between login and logout. It also
 * points the fifth item at the help page for the current page, found by GetHelpLink through
 * HelpMap. HelpMap keeps the parsed map in the ASP.NET cache and reloads it through CacheHelpMap.
 * A menu postback signs an authenticated user out.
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
    
    
    public class SiteMasterPage : IBM.TUAM.Web.UI.MasterPage {
        
        protected global::System.Web.UI.WebControls.Image TopImage;
        
        protected global::System.Web.UI.WebControls.Menu MainMenu;
        
        protected global::System.Web.UI.WebControls.ContentPlaceHolder PagePlaceHolder;
        
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        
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
        
        protected void Page_Init(object sender, System.EventArgs e) {
            this.Page.SetFocus(MainMenu);
        }
        
        protected void Page_Load(object sender, System.EventArgs e) {
            if (Page.User.IsAuthenticated) {
                // An empty NavigateUrl makes the item post back instead of navigating, which
                // raises MainMenu_MenuItemClick and logs the user out.
                MainMenu.Items[0].Text = IBM.TUAM.Messages.WebLabels.Logout;
                MainMenu.Items[0].ToolTip = IBM.TUAM.Messages.WebLabels.Logout;
                MainMenu.Items[0].NavigateUrl = "";
            }
            else {
                MainMenu.Items[0].Text = IBM.TUAM.Messages.WebLabels.Login;
                MainMenu.Items[0].ToolTip = IBM.TUAM.Messages.WebLabels.Login;
                MainMenu.Items[0].NavigateUrl = "~/login.aspx";
            }
            string helpLink;
            // Extra path info, when present, is the lookup key as it stands. Otherwise the key is
            // the lower-cased requested file name, for example default.aspx.
            if (Request.PathInfo.Length > 0) {
                helpLink = GetHelpLink(Request.PathInfo);
            }
            else {
                FileInfo fileInfo = new FileInfo(Request.PhysicalPath);
                helpLink = GetHelpLink(fileInfo.Name.ToLowerInvariant());
            }
            MainMenu.Items[4].NavigateUrl = helpLink;
            // The help item is disabled when no help page was found, since GetHelpLink then
            // returns an empty string.
            MainMenu.Items[4].Enabled = (MainMenu.Items[4].NavigateUrl.Length > 0);
        }
        
        protected void MainMenu_MenuItemClick(object sender, global::System.Web.UI.WebControls.MenuEventArgs e) {
            if (Page.User.IsAuthenticated) {
                Page.User.Logout();
            }
        }
        
        /// <summary>
        /// Lets content pages hide the whole menu.
        /// </summary>
        public bool ShowMainMenu {
            get {
                return this.MainMenu.Visible;
            }
            set {
                this.MainMenu.Visible = value;
            }
        }
        
        private string GetHelpLink(string page) {
            // The page name goes into a single-quoted XPath literal, so a name containing an
            // apostrophe would break the expression; such a name gets no help link.
            if (page.IndexOf('\'') >= 0) {
                return string.Empty;
            }
            string xPath = string.Format("//toc/topic[@page='{0}']", page);
            XmlNode node = HelpMap.SelectSingleNode(xPath);
            if (((node != null) 
                        && (node.Attributes["href"] != null))) {
                string helpFile = node.Attributes["href"].Value;
                // A localized copy is tried first under the two-letter language folder, such as
                // de, then under the culture name with an underscore, such as pt_BR for pt-BR. If
                // neither exists, the unlocalized path is returned without checking that the file
                // exists.
                string localHelpFilePath = string.Format("~/help/xhtml/{0}/{1}", System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName, helpFile);
                if ((System.IO.File.Exists(MapPath(localHelpFilePath)) == false)) {
                    localHelpFilePath = string.Format("~/help/xhtml/{0}/{1}", System.Globalization.CultureInfo.CurrentCulture.ToString().Replace("-", "_"), helpFile);
                }
                if (System.IO.File.Exists(MapPath(localHelpFilePath))) {
                    return localHelpFilePath;
                }
                else {
                    return string.Format("~/help/xhtml/{0}", helpFile);
                }
            }
            else {
                return string.Empty;
            }
        }
        
        private XmlDocument HelpMap {
            get {
                if ((Cache["HelpMap"] != null)) {
                    return (Cache["HelpMap"] as XmlDocument);
                }
                else {
                    return CacheHelpMap();
                }
            }
        }
        
        private XmlDocument CacheHelpMap() {
            string METHOD_NAME = "CacheHelpMap";
            XmlDocument helpMap = new XmlDocument();
            string filePath = MapPath("~/help/web_reporting_help.xml");
            if (System.IO.File.Exists(filePath)) {
                try {
                    // A null resolver keeps the load from fetching external DTDs or entities.
                    helpMap.XmlResolver = null;
                    helpMap.Load(filePath);
                }
                catch (Exception e) {
                    string msg = string.Format("Error accessing help map file: {0}\n{1}", filePath, e.ToString());
                    IBM.TUAM.Common.Trace.Write(this.GetType(), METHOD_NAME, msg);
                }
                // The map is cached even when loading failed, so a broken file yields an empty map
                // until the file changes. The file dependency evicts the entry on any edit.
                Cache.Insert("HelpMap", helpMap, new CacheDependency(filePath));
            }
            else {
                // A missing file is not cached, so each request retries and gets an empty
                // document, for which every lookup finds no node and returns no link.
                string msg = string.Format("Help map file does not exist: {0}", filePath);
                IBM.TUAM.Common.Trace.Write(this.GetType(), METHOD_NAME, msg);
            }
            return helpMap;
        }
    }
}
