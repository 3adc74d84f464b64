/*
 * Label that keeps a string under the "EmailType" view state key so it survives postbacks. Render
 * only defers to the base, so the value does not change the output.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using Lanvoza.SalesManagement.Components;

namespace Lanvoza.Web.Management
{
	public class EmailTypeLabel : Label
	{
		protected override void Render(System.Web.UI.HtmlTextWriter writer)
		{
			
			base.Render(writer);
		}
		public string EmailTypes
		{
			get
			{
				if (this.ViewState["EmailType"] == null)
				{
					return null;
				}
				return (string)this.ViewState["EmailType"];
			}
			set
			{
				this.ViewState["EmailType"] = value;
			}
		}
	}
}
