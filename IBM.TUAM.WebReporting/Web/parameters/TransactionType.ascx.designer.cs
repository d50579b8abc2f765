public partial class parameters_TransactionType
{
    protected global::System.Web.UI.WebControls.Label TransTypeLabel;

    protected global::System.Web.UI.WebControls.DropDownList TransactionTypeList;
}
