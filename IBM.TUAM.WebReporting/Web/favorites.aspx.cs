/*
 * Builds a tree of the user's favourite reports or spreadsheets, chosen by the "type" query
 * string, and under each favourite lists its published copies saved on disk. Page_Load loads the
 * favourites data set into a field, then LoadFavoriteReportsTree walks its rows. For each report,
 * AddPublshedReports looks in the global, group, user and account folders beneath the
 * saved-reports location, and AddReports adds matching files from each subfolder. Branches are
 * filled first and removed again if empty, so only folders holding a matching file appear. Links
 * are built from each file node's value path, so every node must already sit in the tree before
 * its link is made.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using IBM.TUAM.Web.UI;
using IBM.TUAM.Data;
using IBM.TUAM.Web;
using IBM.TUAM.Messages;

public partial class FavoritesDisplay : IBM.TUAM.Web.UI.Page
{
    /// <summary>
    /// The tree is built only on the first request, and reportDataset must be filled before
    /// LoadFavoriteReportsTree reads it.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // The heading and the page title share one label chosen by type.
            Page.Title = HeadingLabel.Text = ReportType.Equals("reports") ? WebLabels.FavoriteReports : WebLabels.FavoriteSpreadsheets;
            reportDataset = DataCollection.SelectReportsWithFavorites(User.Name, User.GroupId);
            LoadFavoriteReportsTree();
        }
    }

    /// <summary>
    /// Any value other than "spreadsheets" in any letter case, including a missing one, gives
    /// "reports", so the folder paths below only ever use one of these two names.
    /// </summary>
    private string ReportType
    {
        get
        {
            string type = Request.QueryString["type"];
            return type == null || !type.Equals("spreadsheets", StringComparison.InvariantCultureIgnoreCase) ?
                "reports" : "spreadsheets";
        }
    }

    /// <summary>
    /// Gives 3 for spreadsheets and 1 for reports; LoadFavoriteReportsTree only tests for 1 to
    /// choose the run label.
    /// </summary>
    private int ReportTypeId
    {
        get
        {
            return ReportType.Equals("spreadsheets") ? 3 : 1;
        }
    }

    /// <summary>
    /// For example LocationSavedReports combined with "reports"; the four properties below add
    /// "account", "global", "group" or "user" beneath it.
    /// </summary>
    private string BasePath
    {
        get
        {
            return System.IO.Path.Combine(ConfigSettings.LocationSavedReports, ReportType);
        }
    }

    private string AccountPath
    {
        get
        {
            return System.IO.Path.Combine(BasePath, "account");
        }
    }

    private string GlobalPath
    {
        get
        {
            return System.IO.Path.Combine(BasePath, "global");
        }
    }

    private string GroupPath
    {
        get
        {
            return System.IO.Path.Combine(BasePath, "group");
        }
    }

    private string UserPath
    {
        get
        {
            return System.IO.Path.Combine(BasePath, "user");
        }
    }

    private DataSet reportDataset;

    private void LoadFavoriteReportsTree()
    {
        // Keeps only favourites whose ReportGroupName equals the current type, e.g.
        // ReportGroupName='spreadsheets'.
        string filter = String.Format("ReportGroupName='{0}'", ReportType);

        foreach (DataRow reportRow in reportDataset.Tables["Favorites"].Select(filter))
        {
            // The node is created from text alone, so its Value is the trimmed report name;
            // AddReports relies on this to strip that first segment from value paths.
            TreeNode reportNode = new TreeNode(reportRow["ReportName".ToUpperInvariant()].ToString().TrimEnd());
            reportNode.SelectAction = TreeNodeSelectAction.Expand;
            FavoritesTreeView.Nodes.Add(reportNode);

            TreeNode runReportNode = new TreeNode(ReportTypeId.Equals(1) ?
                WebLabels.RunReport : WebLabels.RunSpreadsheet);
            reportNode.ChildNodes.Add(runReportNode);
            runReportNode.ImageUrl = "~/images/rdl.gif";
            // The run link carries the report id, the url-encoded file and trimmed name, the type
            // and mainList=true.
            runReportNode.NavigateUrl = String.Format("~/report.aspx?reportId={0}&reportFile={1}&reportName={2}&type={3}&mainList=true",
                reportRow["ReportId".ToUpperInvariant()],
                Server.UrlEncode(reportRow["ReportFile".ToUpperInvariant()].ToString()),
                Server.UrlEncode(reportRow["ReportName".ToUpperInvariant()].ToString().TrimEnd()),
                ReportType);

            AddPublshedReports(reportNode);
        }
    }

    /// <summary>
    /// Adds up to four section nodes, one for each of the global, group, user and account folders
    /// that exists. Each section is attached before it is filled so that file nodes beneath it get
    /// full value paths, and it is removed again if nothing was added.
    /// </summary>
    private void AddPublshedReports(TreeNode node)
    {
        DirectoryInfo dirInfo = new DirectoryInfo(GlobalPath);
        TreeNode groupNode;

        if (dirInfo.Exists)
        {
            groupNode = new TreeNode(WebLabels.Global, "global");
            groupNode.SelectAction = TreeNodeSelectAction.Expand;
            node.ChildNodes.Add(groupNode);
            AddReports(groupNode, dirInfo, node.Text);
            if (groupNode.ChildNodes.Count == 0) node.ChildNodes.Remove(groupNode);
        }

        dirInfo = new DirectoryInfo(GroupPath);
        if (dirInfo.Exists)
        {
            groupNode = new TreeNode(WebLabels.Group, "group");
            groupNode.SelectAction = TreeNodeSelectAction.Expand;
            node.ChildNodes.Add(groupNode);
            foreach (DirectoryInfo subDir in dirInfo.GetDirectories())
            {
                // Admins see every group folder; other users see only the folder named after their
                // group id.
                if (User.IsInRole("Admin") || subDir.Name.Equals(User.GroupId))
                {
                    TreeNode subGroupNode = new TreeNode(subDir.Name, subDir.Name);
                    subGroupNode.SelectAction = TreeNodeSelectAction.Expand;
                    groupNode.ChildNodes.Add(subGroupNode);
                    AddReports(subGroupNode, subDir, node.Text);
                    if (subGroupNode.ChildNodes.Count == 0) groupNode.ChildNodes.Remove(subGroupNode);
                }
            }

            if (groupNode.ChildNodes.Count == 0) node.ChildNodes.Remove(groupNode);
        }

        dirInfo = new DirectoryInfo(UserPath);
        if (dirInfo.Exists)
        {
            TreeNode usersNode = new TreeNode(WebLabels.User, "user");
            usersNode.SelectAction = TreeNodeSelectAction.Expand;
            node.ChildNodes.Add(usersNode);

            foreach (DirectoryInfo subDir in dirInfo.GetDirectories())
            {
                // Admins see every user folder; other users see only their own, matched by login
                // name.
                if (User.IsInRole("Admin") || subDir.Name.Equals(User.Name))
                {
                    TreeNode userNode = new TreeNode(subDir.Name, subDir.Name);
                    userNode.SelectAction = TreeNodeSelectAction.Expand;
                    usersNode.ChildNodes.Add(userNode);
                    AddReports(userNode, subDir, node.Text);
                    if (userNode.ChildNodes.Count == 0) usersNode.ChildNodes.Remove(userNode);
                }
            }

            if (usersNode.ChildNodes.Count == 0) node.ChildNodes.Remove(usersNode);
        }

        dirInfo = new DirectoryInfo(AccountPath);
        if (dirInfo.Exists)
        {
            TreeNode accountNode = new TreeNode(WebLabels.Account, "account");
            accountNode.SelectAction = TreeNodeSelectAction.Expand;
            node.ChildNodes.Add(accountNode);

            // The client list is fetched once and then tested against each account folder.
            DataTable clientList = DataCollection.GetClientListForUser(User.Name);
            foreach (DirectoryInfo subDir in dirInfo.GetDirectories())
            {
                // A folder matches when its name equals a trimmed AccountCode, e.g. folder "A100"
                // matches code "A100  ".
                string filter = String.Format("Trim(AccountCode)='{0}'", subDir.Name);
                DataRow[] rows = clientList.Select(filter);
                if (User.IsInRole("Admin") || rows.Length > 0)
                {
                    TreeNode clientNode = new TreeNode(subDir.Name, subDir.Name);
                    clientNode.SelectAction = TreeNodeSelectAction.Expand;
                    accountNode.ChildNodes.Add(clientNode);
                    AddReports(clientNode, subDir, node.Text);
                    if (clientNode.ChildNodes.Count == 0) accountNode.ChildNodes.Remove(clientNode);
                }
            }

            if (accountNode.ChildNodes.Count == 0) node.ChildNodes.Remove(accountNode);
        }
    }

    /// <summary>
    /// Adds one node per subfolder of directory, and under it each file whose name without
    /// extension equals fileName ignoring case, e.g. "Usage.pdf" for the report "Usage". Only .rdl,
    /// .pdf and .xls files get nodes.
    /// </summary>
    private void AddReports(TreeNode node, DirectoryInfo directory, string fileName)
    {
        foreach (DirectoryInfo subDir in directory.GetDirectories())
        {
            // The label splits the folder name after its fourth character, e.g. "ABCDEF" shows as
            // "ABCD - EF"; a name shorter than four characters makes Substring throw.
            string subDirText = String.Format("{0} - {1}", subDir.Name.Substring(0, 4), subDir.Name.Substring(4));
            TreeNode subNode = new TreeNode(subDirText, subDir.Name, "~/images/folder.gif");
            subNode.SelectAction = TreeNodeSelectAction.Expand;
            if (subNode.Parent == null) node.ChildNodes.Add(subNode);
            foreach (FileInfo file in subDir.GetFiles())
            {
                if (fileName.Equals(System.IO.Path.GetFileNameWithoutExtension(file.FullName),
                    StringComparison.InvariantCultureIgnoreCase))
                {
                    // The label shows the file name and its last write time.
                    string fileText = String.Format("{0} - {1}", file.Name, file.LastWriteTime);
                    TreeNode fileNode = new TreeNode(fileText, file.Name);
                    if (file.Extension.Equals(".rdl", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The node is added before ValuePath is read so the path includes every
                        // ancestor, e.g. "Usage/group/G1/ABCDEF/Usage.rdl"; cutting the report
                        // name and slash leaves "group/G1/ABCDEF/Usage.rdl", relative to BasePath.
                        subNode.ChildNodes.Add(fileNode);
                        fileNode.ImageUrl = "~/images/rdl.gif";
                        fileNode.Target = "download";
                        // Report definitions open in report.aspx with published=true, in the
                        // "download" target.
                        fileNode.NavigateUrl = String.Format("~/report.aspx?type={0}&reportFile={1}&reportName={2}&published=true",
                            ReportType, Server.UrlEncode(fileNode.ValuePath.Substring(fileName.Length + 1)),
                            Server.UrlEncode(System.IO.Path.GetFileNameWithoutExtension(file.FullName)));
                    }
                    else if (file.Extension.Equals(".pdf", StringComparison.InvariantCultureIgnoreCase))
                    {
                        subNode.ChildNodes.Add(fileNode);
                        fileNode.ImageUrl = "~/images/pdf.gif";
                        fileNode.Target = "download";
                        // PDF files go to reportdownload.aspx with the same relative path.
                        fileNode.NavigateUrl = String.Format("~/reportdownload.aspx?type={0}&path={1}",
                            ReportType, Server.UrlEncode(fileNode.ValuePath.Substring(fileName.Length + 1)));
                    }
                    else if (file.Extension.Equals(".xls", StringComparison.InvariantCultureIgnoreCase))
                    {

                        subNode.ChildNodes.Add(fileNode);
                        fileNode.ImageUrl = "~/images/xls.gif";
                        fileNode.Target = "download";
                        // Excel files use the same download link form as PDF files.
                        fileNode.NavigateUrl = String.Format("~/reportdownload.aspx?type={0}&path={1}",
                            ReportType, Server.UrlEncode(fileNode.ValuePath.Substring(fileName.Length + 1)));
                    }
                }
            }

            // Subfolders with no matching file are removed, leaving only those with something to
            // show.
            if (subNode.ChildNodes.Count == 0) node.ChildNodes.Remove(subNode);
        }
    }
}
