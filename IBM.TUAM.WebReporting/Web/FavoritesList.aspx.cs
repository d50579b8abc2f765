using System;
using System.Data;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using IBM.TUAM.Data;
using IBM.TUAM.Messages;
using IBM.TUAM.Web.UI;
using System.Collections.Specialized;

/// <summary>
/// Page for viewing, adding, and deleting report favorites
/// </summary>
public partial class FavoritesList : IBM.TUAM.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    private DataSet reportDataset;

    /// <summary>
    /// Gets the profile of the current web session
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }

    /// <summary>
    /// Gets the current application instance
    /// </summary>
    protected new ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }

    #region Page_Load
    /// <summary>
    /// Initializes the page
    /// </summary>
    /// <param name="sender">event sender</param>
    /// <param name="e">event parameters</param>
    protected void Page_Load(object sender, EventArgs e)
    {
        #region Set Page Title
        // Set Window title
        Page.Title = HeadingLabel.Text = ReportType.Equals("reports") ? WebLabels.ManageFavoriteReports : WebLabels.ManageFavoriteSpreadsheets;
        #endregion

        if(!Page.IsPostBack)
        {
            InfoLabel.Text = ReportType.Equals("reports") ? WebLabels.FavoriteReportsInfo : WebLabels.FavoriteSpreadsheetsInfo;
            SubmitButton.Text = WebLabels.Save;
            CancelButton.Text = WebLabels.CANCEL;

            #region Get Data
            // Loaded only on the first request; on postback reportDataset stays null and the tree
            // is rebuilt from view state, so the loaders must not run then.
            reportDataset = DataCollection.SelectReportsWithFavorites(this.User.Name, this.User.GroupId);
            #endregion

            #region Load Report Favorites List
            LoadReportTreeGroup(ReportTypeId);
            #endregion
           
        } else
        {
            handelPostBackEvent();
        }

    }
    #endregion

    #region Report Type
    /// <summary>
    /// Parses the requested report type from the query string
    /// </summary>
    private string ReportType
    {
        get
        {
            string reportType = Request.QueryString["type"];
            // The comparison ignores case, but the result is always the lowercase literal, so the
            // exact Equals checks elsewhere hold. A missing or unknown type falls back to reports.
            if(reportType == null || !reportType.Equals("spreadsheets", StringComparison.InvariantCultureIgnoreCase))
                return "reports";
            return "spreadsheets";
        }
    }

    /// <summary>
    /// Converts the report type name to Id references in the database
    /// </summary>
    private int ReportTypeId
    {
        // Any type other than spreadsheets maps to 1.
        get { return ReportType.Equals("spreadsheets") ? 3 : 1; }
    }
    #endregion

    #region LoadReportTreeGroup - Recursive Report Group Loader
    /// <summary>
    /// Loads the root reports from reporting database's ReportGroup table
    /// </summary>
    /// <param name="reportGroupType">ReportGroupId from ReportGroup table</param>
    private void LoadReportTreeGroup(int reportGroupType)
    {
        // The report type Id (1 or 3) acts as the ParentID of the top-level groups.
        LoadReportTreeGroup(FavoritesTreeView.Nodes, reportGroupType);
    }

    /// <summary>
    /// Loads a child collection of report groups from a reporting database's Report group table
    /// </summary>
    /// <param name="treeNode"> The current tree node to search for children</param>
    private void LoadReportTreeGroup(TreeNode treeNode)
    {
        // The node Value holds the ReportGroupID set when the node was created.
        LoadReportTreeGroup(treeNode.ChildNodes, int.Parse(treeNode.Value));
    }

    /// <summary>
    /// Loads a collection of report groups from a reporting database's ReportGroup table
    /// </summary>
    /// <param name="treeNodes"> The collection of nodes to search for child groups</param>
    /// <param name="reportGroupId">The report group Id</param>
    private void LoadReportTreeGroup(TreeNodeCollection treeNodes, int reportGroupId)
    {
        #region Load Child Report Groups
        foreach (DataRow row in reportDataset.Tables["ReportGroup"].Select("ParentID=" + reportGroupId, "Sequence"))
        {
            TreeNode node = new TreeNode(row["ReportGroupName".ToUpperInvariant()].ToString(), row["ReportGroupID".ToUpperInvariant()].ToString());

            //allow folders to expand and collapse when clicked instead of just becoming selected
            node.SelectAction = TreeNodeSelectAction.Expand;

            treeNodes.Add(node);
        }
        #endregion

        #region Recursively Load Child Nodes and Report Group Items
        // Runs only after every group at this level has been added. Reports go into each group's
        // ChildNodes, so treeNodes here holds only groups.
        for (int i = 0; i < treeNodes.Count; i++)
        {
            TreeNode treeNode = treeNodes[i];

            // Load Child Report Groups
            LoadReportTreeGroup(treeNode);

            // Load Report Items
            LoadReportTreeItems(treeNode);
        }
        #endregion

        #region Remove orphaned and empty folders
        // Walks backwards so RemoveAt does not shift nodes not yet visited. It runs after the
        // recursion, so a folder holding only empty subfolders is removed too.
        for (int i = treeNodes.Count - 1; i >= 0; i--)
        {
            TreeNode treeNode = treeNodes[i];
            if (treeNode.NavigateUrl.Length == 0 && treeNode.ChildNodes.Count == 0)
                treeNodes.RemoveAt(i);
        }
        #endregion
    }

    /// <summary>
    /// Loads the report list that belongs to a group node from a reporting database's Report table
    /// </summary>
    /// <param name="treeNode">The tree node to load the report list for</param>
    private void LoadReportTreeItems(TreeNode treeNode)
    {
        string sort = "Sequence";
        string filter = string.Format("ReportGroupID={0}", treeNode.Value);

        #region Add each report's treenode to the current treenode
        foreach (DataRow row in reportDataset.Tables["Reports"].Select(filter, sort))
        {
            // Reports whose file is missing from both directories are left out of the tree.
            if (ReportExists(row["ReportFile".ToUpperInvariant()].ToString()))
            {
                TreeNode node = new TreeNode(
                row["ReportName".ToUpperInvariant()].ToString().TrimEnd(),
                row["ReportID".ToUpperInvariant()].ToString());

                // A report is checked when it has rows through the Favorites relation.
                if (row.GetChildRows("Favorites").Length > 0)
                {
                    node.Checked = true;
                }
                else
                {
                    node.Checked = false;
                }
                node.SelectAction = TreeNodeSelectAction.Select;
                treeNode.ChildNodes.Add(node);

                if (node.Checked == true)
                {
                    // Expands the group and all of its descendants so checked favorites are
                    // visible on load.
                    treeNode.ExpandAll();
                }
            }
        }
        #endregion
    }
    #endregion


    #region ReportExists
    /// <summary>
    /// Determines if the specified reportname exists in Custom or Standard directories
    /// </summary>
    /// <param name="reportName">Name of the report to check</param>
    /// <returns>True if it exists, False if not</returns>
    private bool ReportExists(string reportName)
    {
        FileInfo file = new FileInfo(Path.Combine(ConfigSettings.LocationCustomReports, reportName));
        // The custom directory takes precedence over the standard one.
        if (!file.Exists)
            file = new FileInfo(Path.Combine(ConfigSettings.LocationStandardReports, reportName));
        return file != null && file.Exists;
    }
    #endregion


    #region SubmitButton_Click
    /// <summary>
    /// Replaces the stored favorites with the checked reports
    /// </summary>
    /// <param name="sender">calling object</param>
    /// <param name="e">event parameters</param>
    protected void SubmitButton_Click(object sender, EventArgs e)
    {
        #region Update Favorites
        // Every favorite of this type is cleared first, so any report left unchecked loses its
        // favorite status.
        DataCollection.ClearReportFavorites(this.User.Name, ReportTypeId);

        foreach (TreeNode favorite in FavoritesTreeView.CheckedNodes)
        {
            int reportId = int.Parse(favorite.Value);
            DataCollection.AddReportFavorite(this.User.Name, ReportTypeId, reportId);
        }
        #endregion

    }
    #endregion


    #region CancelButton_Click
    /// <summary>
    /// Redirects to the default.aspx page
    /// </summary>
    /// <param name="sender">calling object</param>
    /// <param name="e">event parameters</param>
    protected void CancelButton_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/default.aspx");
    }
    #endregion

    #region handelPostBackEvent
    /// <summary>
    /// If the tree is selected either on the node or the label before doing the postback, then the check
    /// mark for the folder or report will flip
    /// </summary>
    private void handelPostBackEvent()
    {
        // DeterminePostBackMode returns the posted values (form or query string), so the keys
        // below are the client names of the controls that posted.
        NameValueCollection coll = DeterminePostBackMode();

        bool isPostingBackFromButton = false;
        bool isPostingBackFromTree = false;

        foreach (string s in coll.Keys)
        {
            // Matched by substring because the posted keys carry naming-container prefixes.
            if (s.Contains("SubmitButton") || s.Contains("CancelButton"))
            {
                isPostingBackFromButton = true;
            }

            if (s.Contains("FavoritesTreeView_SelectedNode"))
            {
                // The selected-node field is posted on every postback, so it only counts as a tree
                // click when it carries a value.
                if (coll.GetValues(s) != null && coll.GetValues(s).Length > 0)
                {
                    isPostingBackFromTree = true;
                }
            }
        }

        // A button postback must not flip the selected node, or saving would store a toggled check
        // the user never made.
        if (isPostingBackFromTree && !isPostingBackFromButton && FavoritesTreeView.SelectedNode != null)
        {
            FavoritesTreeView.SelectedNode.Checked = !FavoritesTreeView.SelectedNode.Checked;
        }
    }

    #endregion
}
