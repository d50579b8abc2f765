/*
 * Holds the number of top entries a report shows, typed in a text box. The box is seeded from the
 * profile on the first request when the saved value is positive, and postbacks save it back.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using IBM.TUAM.Reporting;

public partial class parameters_TopN : ReportParameterControl
{
		protected void Page_Load(object sender, EventArgs e)
		{
				if (!Page.IsPostBack && Page.User.Profile.TopN > 0)
				{
						TopN = Page.User.Profile.TopN;
				}
		}

		protected void Page_Unload(object sender, EventArgs e)
		{
				if (Page.IsPostBack)
				{
						Page.User.Profile.TopN = TopN;
				}
		}

		[ReportAttribute()]
		public int TopN
		{
		get
			{
				int temp;
				// Text that does not parse, and any number outside 1 to 10, gives 10: "abc", "0"
				// and "15" all yield 10, while "7" yields 7.
				if (!int.TryParse(TextBoxTopN.Text, out temp))
				{
						temp = 10;
				}

				if (temp <= 0 || temp > 10)
				{
						return 10;
				}

				return temp;
			}
		set
			{
				TextBoxTopN.Text = value.ToString();
			}
	}
}
