namespace ASP
{
    public partial class DatePopup
    {
        protected global::System.Web.UI.WebControls.TextBox DateTextBox;

        protected global::System.Web.UI.WebControls.LinkButton PopupButton;

        protected global::System.Web.UI.WebControls.CustomValidator DateValidator;

        protected global::System.Web.UI.WebControls.Calendar DateCalendar;
    }
}
