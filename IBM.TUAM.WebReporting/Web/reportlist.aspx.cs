/*
 * Builds, on the first request only, a tree of report groups and their runnable reports from data
 * selected for the user's group ID, for reports or spreadsheets as chosen by the "type" query
 * string. Groups are nested by parent ID from the ReportGroup table. Reports come from the Reports
 * table by group ID and are listed only when their file is found in the custom or standard
 * location. Groups with no reports anywhere below them are removed. Selecting a report saves the
 * expanded groups to the profile and redirects to the URL held in the node's value.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;
using System.IO;
using IBM.TUAM.Common;
using IBM.TUAM.Data;
using IBM.TUAM.Logging;
using IBM.TUAM.Messages;
using IBM.TUAM.Web;
using IBM.TUAM.Web.UI;

public class ReportList : IBM.TUAM.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Holds the IDs of groups to open when the tree is built. It is read from the profile on the
    /// first request and rebuilt from the tree when a report is selected.
    /// </summary>
    private List<string> expandedNodes;
    private DataSet reportDataset;
    protected Label HeadingLabel;
    protected Image Image1;
    protected Label MessageLabel;
    protected TreeView ReportTreeView;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            Page.Title = (ReportType.Equals("reports")) ? IBM.TUAM.Messages.WebLabels.RunReports : IBM.TUAM.Messages.WebLabels.RunSpreadsheets;
            HeadingLabel.Text = (ReportType.Equals("reports")) ? IBM.TUAM.Messages.WebLabels.RunReports : IBM.TUAM.Messages.WebLabels.RunSpreadsheets;
            expandedNodes = (ReportType.Equals("reports")) ? base.User.Profile.ReportExpandedNodes : base.User.Profile.SpreedsheetExpandedNodes;
            MessageLabel.Text = (ReportType.Equals("reports")) ? SharedMessages.REPORTS_NOT_FOUND : SharedMessages.SPREADSHEETS_NOT_FOUND;

            reportDataset = DataCollection.SelectReports(User.GroupId);

            // The top groups are those whose ParentID is 1 for reports and 3 for spreadsheets.
            LoadReportTreeGroup((ReportType.Equals("reports")) ? 1 : 3);
            if (ReportType.Equals("reports") && User.IsInRole("Admin"))
            {
                // Only admins on the reports list get a branch of reports that belong to no group.
                LoadReportNotInReportgroup();
            }

            // The tree is built only once, so the empty message and its trace entry, which lists
            // both searched locations, are produced on the first request.
            MessageLabel.Visible = (ReportTreeView.Nodes.Count == 0);
            if (MessageLabel.Visible)
            {
                StringBuilder message = new StringBuilder();
                message.AppendLine(MessageLabel.Text);
                message.AppendLine(string.Format("Standard Reports: {0}", ConfigSettings.LocationStandardReports));
                message.AppendLine(string.Format("Custom Reports: {0}", ConfigSettings.LocationCustomReports));

                IBM.TUAM.Common.Trace.WriteMessages(TraceType.General, Level.Error, this.GetType(), "Page_Load", "IBM.TUAM.Messages.SharedMessages", message.ToString(), null,
                    (ReportType.Equals("reports")) ? "REPORTS_NOT_FOUND" : "SPREADSHEETS_NOT_FOUND", null);
            }
        }

        if (ReportTreeView.Nodes.Count > 0)
        {
            Page.SetFocus(ReportTreeView);
        }
    }

    private string ReportType
    {
        get
        {
            string reportType = Request.QueryString["type"];
            return (reportType != null && reportType.Equals("spreadsheets", StringComparison.InvariantCultureIgnoreCase)) ? "spreadsheets" : "reports";
        }
    }

    private void LoadReportTreeGroup(int reportGroupType)
    {
        LoadReportTreeGroup(ReportTreeView.Nodes, reportGroupType);
    }

    private void LoadReportTreeGroup(TreeNode treeNode)
    {
        // A group node's Value is its ReportGroupID, so int.Parse succeeds for nodes built here.
        // Recursion stops at groups with no child rows.
        LoadReportTreeGroup(treeNode.ChildNodes, int.Parse(treeNode.Value));
    }

    private void LoadReportTreeGroup(TreeNodeCollection treeNodes, int reportGroupId)
    {
        // Add child nodes.
        string filter = "ParentID=" + reportGroupId;
        DataRow[] rowsReportGroup = reportDataset.Tables["ReportGroup"].Select(filter, "Sequence");
        foreach (DataRow row in rowsReportGroup)
        {
            TreeNode childNode = new TreeNode(row["ReportGroupName"].ToString(), row["ReportGroupID"].ToString());
            // Matching by ID reopens the groups the user left expanded.
            if (expandedNodes.Contains(childNode.Value))
            {
                childNode.Expand();
            }
            childNode.SelectAction = TreeNodeSelectAction.Expand;
            treeNodes.Add(childNode);
        }

        // Populate child nodes and remove empty nodes.
        for (int i = 0; i < treeNodes.Count; i++)
        {
            // Each group gets its subgroups recursively and then its own reports, so its children
            // are complete before the removal pass.
            TreeNode childNode = treeNodes[i];
            LoadReportTreeGroup(childNode);
            LoadReportTreeItems(childNode);
        }
        // Walks backwards so RemoveAt does not shift nodes not yet checked. Reports go into a
        // node's children, not into this collection, so only groups with no reports and no
        // surviving subgroups are dropped.
        for (int i = treeNodes.Count - 1; i >= 0; i--)
        {
            TreeNode childNode = treeNodes[i];
            if (childNode.NavigateUrl.Length == 0 && childNode.ChildNodes.Count == 0)
            {
                treeNodes.RemoveAt(i);
            }
        }
    }

    private void LoadReportNotInReportgroup()
    {
        // The value "0" lets this branch's expanded state be saved and restored like a group's.
        TreeNode parentNode = new TreeNode(IBM.TUAM.Messages.WebLabels.UnassignedReports, "0");
        if (expandedNodes.Contains(parentNode.Value))
        {
            parentNode.Expand();
        }
        parentNode.SelectAction = TreeNodeSelectAction.Expand;

        string filter = "ReportGroupID IS NULL";
        DataRow[] rowsReports = reportDataset.Tables["Reports"].Select(filter);
        foreach (DataRow row in rowsReports)
        {
            // Here a report needs a blank or exactly matching trimmed user ID, and the hidden-file
            // rule does not apply.
            if (row["UserID"].ToString().Trim().Length == 0 || row["UserID"].ToString().Trim() == User.Name.Trim())
            {
                String reportName = row["ReportFile"].ToString();
                if (ReportExists(reportName))
                {
                    // Report exists.
                    // Get the name and value.
                    string name = row["ReportName"].ToString().TrimEnd();
                    string value = string.Format("~/report.aspx?reportId={0}&reportFile={1}&reportTemplate={2}&reportName={3}&type={4}&mainList=true", row["ReportId"], Server.UrlEncode(reportName), row["ReportTemplateFile"], Server.UrlEncode(name), ReportType);
                    // The node value is the full report URL that the selection handler redirects
                    // to.
                    parentNode.ChildNodes.Add(new TreeNode(name, value));
                }
            }
        }

        // The branch is added only when at least one report qualified, after all groups.
        if (parentNode.ChildNodes.Count > 0)
        {
            ReportTreeView.Nodes.Add(parentNode);
        }
    }

    private void LoadReportTreeItems(TreeNode treeNode)
    {
        // Build filter criteria.
        string sort = "Sequence";
        string filter = string.Format("ReportGroupID={0}", treeNode.Value);

        // Add child nodes.
        DataRow[] rowsReport = reportDataset.Tables["Reports"].Select(filter, sort);
        foreach (DataRow row in rowsReport)
        {
            // DataRow lookup by name falls back to a case-insensitive match, so "REPORTFILE" finds
            // the ReportFile column.
            string reportName = row["ReportFile".ToUpperInvariant()].ToString();
            if (ReportExists(reportName))
            {
                // Report exists.
                string userId = row["UserID".ToUpperInvariant()].ToString().TrimEnd();
                // A report is listed when it has no user ID, belongs to the current user (ignoring
                // case), or its file is not hidden. ReportIsVisible is reached only after
                // ReportExists found the file.
                if (userId.Length == 0 || userId.Equals(User.Name, StringComparison.InvariantCultureIgnoreCase) || ReportIsVisible(reportName))
                {
                    // Report is unrestricted (no user ID) or restricted to the current user or visible.
                    //  Get the name and value.
                    string name = row["ReportName".ToUpperInvariant()].ToString().TrimEnd();
                    string value = string.Format("~/report.aspx?reportId={0}&reportFile={1}&reportName={2}&type={3}&mainList=true", row["ReportId".ToUpperInvariant()], Server.UrlEncode(reportName), Server.UrlEncode(name), ReportType);

                    // Add report to treenode.
                    treeNode.ChildNodes.Add(new TreeNode(name, value));
                }
            }
        }
    }

    protected void ReportTreeView_SelectedNodeChanged(object sender, EventArgs e)
    {
        // The list is rebuilt from the tree's current state, so collapsed groups drop out of the
        // saved list.
        expandedNodes = new List<string>();
        foreach (TreeNode treeNode in ReportTreeView.Nodes)
        {
            UpdateSelectedNodes(treeNode);
        }
        if (ReportType.Equals("reports"))
        {
            base.User.Profile.ReportExpandedNodes = expandedNodes;
        }
        else
        {
            base.User.Profile.SpreedsheetExpandedNodes = expandedNodes;
        }

        // Group nodes use Expand as their select action, so only report leaves reach here, and
        // their value is the report URL.
        Response.Redirect(ReportTreeView.SelectedNode.Value);
    }

    /// <summary>
    /// Walks children that have their own children first, then adds this node's value if Expanded
    /// is true. Null, meaning never set, counts as not expanded.
    /// </summary>
    private void UpdateSelectedNodes(TreeNode treeNode)
    {
        foreach (TreeNode childNode in treeNode.ChildNodes)
        {
            if (childNode.ChildNodes.Count > 0)
            {
                UpdateSelectedNodes(childNode);
            }
        }

        if (treeNode.Expanded != null)
        {
            if (treeNode.Expanded.Value)
            {
                expandedNodes.Add(treeNode.Value);
            }
        }
    }

    private string ReportFullPath(string reportName)
    {
        // The custom location is tried first, so a custom file takes precedence over a standard
        // file of the same name.
        FileInfo fi = new FileInfo(System.IO.Path.Combine(ConfigSettings.LocationCustomReports, reportName));
        if (!fi.Exists)
        {
            fi = new FileInfo(System.IO.Path.Combine(ConfigSettings.LocationStandardReports, reportName));
        }
        // When neither file exists this still returns the standard-location path, so callers check
        // existence themselves.
        return (fi != null) ? fi.FullName : null;
    }

    private bool ReportIsVisible(string reportName)
    {
        string reportFullPath = ReportFullPath(reportName);
        return (reportFullPath == null) ? false : ((File.GetAttributes(reportFullPath) & FileAttributes.Hidden) != FileAttributes.Hidden);
    }

    private bool ReportExists(string reportName)
    {
        string reportFullPath = ReportFullPath(reportName);
        return (reportFullPath == null) ? false : File.Exists(reportFullPath);
    }
}
