/*
 * Builds a tree of published report or spreadsheet files stored on disk, with up to four top-level
 * branches (global, group, user, account) that the user turns on or off with check boxes.
 * Page_Load copies the check box states from the user's profile on the first request only. On
 * every request, LoadReportTreeGroup then adds each checked branch whose folder exists and removes
 * each unchecked one, and AddReports fills branches with report folders and file links.
 * Page_Unload writes the box states back to the profile and saves it.
 */
using System;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using IBM.TUAM.Messages;

public class PublishedList : IBM.TUAM.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected Label HeadingLabel;
    protected Image Image1;
    protected Label InfoLabel;
    protected CheckBox GlobalCheckBox;
    protected CheckBox GroupCheckBox;
    protected CheckBox UserCheckBox;
    protected CheckBox AccountCheckBox;
    protected Label MessageLabel;
    protected TreeView ReportTreeView;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // Label text is kept in view state across postbacks, so the title can be copied from
            // the heading on every request even though it is set only here.
            HeadingLabel.Text = ReportType.Equals("reports") ? WebLabels.PublishedReports : WebLabels.PublishedSpreadsheets;
            InfoLabel.Text = WebLabels.ViewPublishedGroups;
            GlobalCheckBox.Text = WebLabels.Global;
            GroupCheckBox.Text = WebLabels.Group;
            UserCheckBox.Text = WebLabels.User;
            AccountCheckBox.Text = WebLabels.Account;
            // The profile stores what is hidden, so each box is checked when its flag is false. On
            // postbacks the posted box states are used instead.
            GlobalCheckBox.Checked = !User.Profile.HidePublishGlobal;
            GroupCheckBox.Checked = !User.Profile.HidePublishGroup;
            UserCheckBox.Checked = !User.Profile.HidePublishUser;
            AccountCheckBox.Checked = !User.Profile.HidePublishAccount;
        }
        Page.Title = HeadingLabel.Text;
        LoadReportTreeGroup();
    }

    /// <summary>
    /// Runs after rendering on every request, including the first, where it only writes back the
    /// values read in Page_Load.
    /// </summary>
    protected void Page_Unload(object sender, System.EventArgs e)
    {
        User.Profile.HidePublishGlobal = !GlobalCheckBox.Checked;
        User.Profile.HidePublishGroup = !GroupCheckBox.Checked;
        User.Profile.HidePublishUser = !UserCheckBox.Checked;
        User.Profile.HidePublishAccount = !AccountCheckBox.Checked;
        User.Profile.Save();
    }

    private string ReportType
    {
        get
        {
            string reportType = Request.QueryString["type"];
            // Any value other than "spreadsheets" (in any case), including a missing parameter,
            // gives "reports", so paths only ever use one of these two folder names.
            return (reportType != null && reportType.Equals("spreadsheets", StringComparison.InvariantCultureIgnoreCase)) ? "spreadsheets" : "reports";
        }
    }

    private string BasePath
    {
        // This is the saved-reports location plus "reports" or "spreadsheets"; each branch
        // property below appends one fixed folder name to it.
        get { return Path.Combine(ConfigSettings.LocationSavedReports, ReportType); }
    }

    private string AccountPath
    {
        get { return Path.Combine(BasePath, "account"); }
    }

    private string GlobalPath
    {
        get { return Path.Combine(BasePath, "global"); }
    }

    private string GroupPath
    {
        get { return Path.Combine(BasePath, "group"); }
    }

    private string UserPath
    {
        get { return Path.Combine(BasePath, "user"); }
    }

    /// <summary>
    /// Searches only the top-level nodes and returns null when no branch has that value.
    /// </summary>
    private TreeNode GetBaseNodeByValue(string nodeValue)
    {
        TreeNode t = null;
        foreach (TreeNode n in ReportTreeView.Nodes)
        {
            if (n.Value.Equals(nodeValue))
            {
                t = n;
                break;
            }
        }
        return t;
    }

    /// <summary>
    /// Each branch follows the same pattern. If its folder is missing, the tree is left alone for
    /// that branch. If its box is checked, the branch is built only when it is absent, so a branch
    /// already present is not reread from disk. If its box is unchecked, the branch is removed.
    /// </summary>
    private void LoadReportTreeGroup()
    {
        DirectoryInfo di = new DirectoryInfo(GlobalPath);
        if (di.Exists)
        {
            TreeNode n = GetBaseNodeByValue("global");
            if (GlobalCheckBox.Checked)
            {
                if (n == null)
                {
                    n = new TreeNode(WebLabels.Global, "global");
                    n.SelectAction = TreeNodeSelectAction.Expand;
                    ReportTreeView.Nodes.AddAt(0, n);
                    AddReports(n, di);
                }
            }
            else
            {
                if (n != null)
                {
                    ReportTreeView.Nodes.Remove(n);
                }
            }
        }

        di = new DirectoryInfo(GroupPath);
        if (di.Exists)
        {
            TreeNode n = GetBaseNodeByValue("group");
            if (GroupCheckBox.Checked)
            {
                if (n == null)
                {
                    n = new TreeNode(WebLabels.Group, "group");
                    n.SelectAction = TreeNodeSelectAction.Expand;
                    // Keeps group right after global: with [global, user], group goes in at index
                    // 1, giving [global, group, user]. Without global it goes first.
                    if (ReportTreeView.Nodes.Count > 0 && ReportTreeView.Nodes[0].Value.Equals("global"))
                    {
                        ReportTreeView.Nodes.AddAt(1, n);
                    }
                    else
                    {
                        ReportTreeView.Nodes.AddAt(0, n);
                    }

                    foreach (DirectoryInfo d in di.GetDirectories())
                    {
                        // Admins see every group folder; other users see only the folder named
                        // after their group ID.
                        if (User.IsInRole("Admin") || d.Name.Equals(User.GroupId))
                        {
                            TreeNode n2 = new TreeNode(d.Name, d.Name);
                            n2.SelectAction = TreeNodeSelectAction.Expand;
                            n.ChildNodes.Add(n2);
                            AddReports(n2, d);
                            // The folder node is attached before AddReports fills it, then dropped
                            // if it gained no report folders. The group branch itself stays even
                            // when every folder is dropped.
                            if (n2.ChildNodes.Count == 0)
                            {
                                n.ChildNodes.Remove(n2);
                            }
                        }
                    }
                }
            }
            else
            {
                if (n != null)
                {
                    ReportTreeView.Nodes.Remove(n);
                }
            }
        }

        di = new DirectoryInfo(UserPath);
        if (di.Exists)
        {
            TreeNode n = GetBaseNodeByValue("user");
            if (UserCheckBox.Checked)
            {
                if (n == null)
                {
                    n = new TreeNode(WebLabels.User, "user");
                    n.SelectAction = TreeNodeSelectAction.Expand;
                    // Keeps user just before account: with [group, account], user goes in at index
                    // 1, giving [group, user, account]. Otherwise it is appended.
                    if (ReportTreeView.Nodes.Count > 0 && ReportTreeView.Nodes[ReportTreeView.Nodes.Count - 1].Value.Equals("account"))
                    {
                        ReportTreeView.Nodes.AddAt(ReportTreeView.Nodes.Count - 1, n);
                    }
                    else
                    {
                        ReportTreeView.Nodes.Add(n);
                    }
                    
                    foreach (DirectoryInfo d in di.GetDirectories())
                    {
                        if (User.IsInRole("Admin") || d.Name.Equals(User.Name))
                        {
                            TreeNode n2 = new TreeNode(d.Name, d.Name);
                            n2.SelectAction = TreeNodeSelectAction.Expand;
                            n.ChildNodes.Add(n2);
                            AddReports(n2, d);
                            if (n2.ChildNodes.Count == 0)
                            {
                                n.ChildNodes.Remove(n2);
                            }
                        }
                    }
                }
            }
            else
            {
                if (n != null)
                {
                    ReportTreeView.Nodes.Remove(n);
                }
            }
        }

        di = new DirectoryInfo(AccountPath);
        if (di.Exists)
        {
            TreeNode n = GetBaseNodeByValue("account");
            if (AccountCheckBox.Checked)
            {
                if (n == null)
                {
                    n = new TreeNode(WebLabels.Account, "account");
                    n.SelectAction = TreeNodeSelectAction.Expand;
                    // Inserting at Count appends, so account always ends up last.
                    ReportTreeView.Nodes.AddAt(ReportTreeView.Nodes.Count, n);

                    System.Data.DataTable clientList = IBM.TUAM.Data.DataCollection.GetClientListForUser(User.Name);
                    foreach (DirectoryInfo d in di.GetDirectories())
                    {
                        // Single quotes are doubled, so a folder named A'B becomes the literal
                        // 'A''B' in the DataTable filter expression. Trimming AccountCode lets
                        // padded codes match the folder name.
                        string filter = string.Format("Trim(AccountCode)='{0}'", d.Name.Replace("'", "''"));
                        System.Data.DataRow[] row = clientList.Select(filter);

                        if (User.IsInRole("Admin") || row.Length > 0)
                        {
                            TreeNode n2 = new TreeNode(d.Name, d.Name);
                            n2.SelectAction = TreeNodeSelectAction.Expand;
                            n.ChildNodes.Add(n2);
                            AddReports(n2, d);
                            if (n2.ChildNodes.Count == 0)
                            {
                                n.ChildNodes.Remove(n2);
                            }
                        }
                    }
                }
            }
            else
            {
                if (n != null)
                {
                    ReportTreeView.Nodes.Remove(n);
                }
            }
        }

        // A branch with no children still counts, so the message appears only when no branch is
        // present at all.
        MessageLabel.Visible = (ReportTreeView.Nodes.Count == 0);
        if (MessageLabel.Visible)
        {
            MessageLabel.Text = (ReportType.Equals("reports")) ? WebLabels.NoReportsToDisplay : WebLabels.NoSpreadsheetsToDisplay;
        }
    }

    /// <summary>
    /// Adds one level of report folders under node. Each folder keeps only the .rdl, .pdf and .xls
    /// files directly inside it and is removed again if none are found; deeper folders are ignored.
    /// </summary>
    private void AddReports(TreeNode node, DirectoryInfo directory)
    {
        foreach (DirectoryInfo subDirectory in directory.GetDirectories())
        {
            // Splits the folder name after its fourth character, so ABCD12 shows as "ABCD - 12". A
            // name shorter than four characters makes Substring throw.
            string name = string.Format("{0} - {1}", subDirectory.Name.Substring(0, 4), subDirectory.Name.Substring(4));
            TreeNode nodeSubDirectory = new TreeNode(name, subDirectory.Name, "~/images/folder.gif");
            nodeSubDirectory.SelectAction = TreeNodeSelectAction.Expand;
            if (nodeSubDirectory.Parent == null)
            {
                node.ChildNodes.Add(nodeSubDirectory);
            }

            foreach (FileInfo file in subDirectory.GetFiles())
            {
                string text = string.Format("{0} - {1}", file.Name, file.LastWriteTime);
                System.Web.UI.WebControls.TreeNode nodeFile = new TreeNode(text, file.Name);
                if (file.Extension.Equals(".rdl", StringComparison.InvariantCultureIgnoreCase))
                {                    
                    // The node is added before ValuePath is read, so the path includes its
                    // ancestors, for example group/ABC/ABCD12/x.rdl with the default separator.
                    nodeSubDirectory.ChildNodes.Add(nodeFile);
                    nodeFile.ImageUrl = "~/images/rdl.gif";
                    nodeFile.Target = "download";
                    nodeFile.NavigateUrl = string.Format("~/report.aspx?type={0}&reportFile={1}&reportName={2}&published=true", ReportType, Server.UrlEncode(nodeFile.ValuePath), Server.UrlEncode(Path.GetFileNameWithoutExtension(file.FullName)));
                }
                else if (file.Extension.Equals(".pdf", StringComparison.InvariantCultureIgnoreCase))
                {
                    nodeSubDirectory.ChildNodes.Add(nodeFile);
                    nodeFile.ImageUrl = "~/images/pdf.gif";
                    nodeFile.Target = "download";
                    // PDF and Excel files go to the download page with the same encoded value
                    // path; only .rdl files open in report.aspx.
                    nodeFile.NavigateUrl = string.Format("~/reportdownload.aspx?type={0}&path={1}", ReportType, Server.UrlEncode(nodeFile.ValuePath));
                }
                else if (file.Extension.Equals(".xls", StringComparison.InvariantCultureIgnoreCase))
                {
                    nodeSubDirectory.ChildNodes.Add(nodeFile);
                    nodeFile.ImageUrl = "~/images/xls.gif";
                    nodeFile.Target = "download";
                    nodeFile.NavigateUrl = string.Format("~/reportdownload.aspx?type={0}&path={1}", ReportType, Server.UrlEncode(nodeFile.ValuePath));
                }
            }

            if (nodeSubDirectory.ChildNodes.Count == 0)
            {
                node.ChildNodes.Remove(nodeSubDirectory);
            }
        }
    }
}
