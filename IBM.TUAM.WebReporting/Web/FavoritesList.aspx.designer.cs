public partial class FavoritesList
{
    protected global::System.Web.UI.WebControls.Label HeadingLabel;

    protected global::System.Web.UI.WebControls.Image Image1;

    protected global::System.Web.UI.WebControls.Label InfoLabel;

    protected global::System.Web.UI.WebControls.TreeView FavoritesTreeView;

    protected global::System.Web.UI.WebControls.Button SubmitButton;

    protected global::System.Web.UI.WebControls.Button CancelButton;
}
