public partial class FavoritesDisplay
{
    protected global::System.Web.UI.WebControls.Label HeadingLabel;

    protected global::System.Web.UI.WebControls.TreeView FavoritesTreeView;
}
