/*
 * Label that shows a money amount formatted by Sales.FormatMoneyForAdmin. When there is neither an
 * amount nor text, it shows the HTML-encoded NullToDisplay, which defaults to "-".
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using Lanvoza.SalesManagement.Components;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Management
{
	public class FormatedMoneyLabelForAdmin : System.Web.UI.WebControls.Label
	{
		private string nullToDisplay = "-";
		public  object Money
		{
			get
			{
				return this.ViewState["Money"];
			}
            set
            {
                // null and DBNull are both stored as null, so Render treats them alike.
                if (value == null || value == DBNull.Value)
                {
                    this.ViewState["Money"] = null;
                }
                else
                {
                    this.ViewState["Money"] = value;
                }
                
            }
		}

		public string NullToDisplay
		{
			get { return this.nullToDisplay; }
			set { this.nullToDisplay = value; }
		}


		protected override void Render(System.Web.UI.HtmlTextWriter writer)
		{
			if (this.Money != null && this.Money!=DBNull.Value)
			{
                // Money must hold a boxed decimal for this cast. A set amount overwrites any Text
                // assigned directly.
                this.Text = Lanvoza.SalesManagement.Components.Sales.FormatMoneyForAdmin((decimal)Money);

			}
			// Reached with empty text only when there is no amount and no Text was set.
			if (string.IsNullOrEmpty(this.Text))
			{
				this.Text =Globals.HtmlEncode(this.NullToDisplay);
			}
			base.Render(writer);
		}
	}
}
