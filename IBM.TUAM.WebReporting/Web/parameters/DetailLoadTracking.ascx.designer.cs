public partial class parameters_DetailLoadTracking
{
    protected global::System.Web.UI.WebControls.DropDownList DetailLoadTrackingList;
}
