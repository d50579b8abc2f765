namespace IBM.TUAM.Web.UI
{
    /// <summary>
    /// Base of the site's master page.
    /// </summary>
    public class MasterPage : System.Web.UI.MasterPage
    {
        /// <summary>
        /// The page, as the site's page type.
        /// </summary>
        public new Page Page
        {
            get { return base.Page as Page; }
        }
    }
}
