/*
 * Renders a money amount in the admin format, or a placeholder when no amount is set. The amount
 * lives in view state, with null and DBNull both stored as null. NullToDisplay is a plain field,
 * not view state, so it goes back to "-" on each request unless the page sets it again.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
namespace Lanvoza.Backstage.Controls
{

	public class FormatedMoneyLabelForAdmin :  System.Web.UI.WebControls.Label
	{
		private string nullToDisplay = "-";
		public object Money
		{
			get 
			{
				if (this.ViewState["Money"] == null)
				{
					return null;
				}
				return this.ViewState["Money"];
			}
			set 
			{ 
				// Storing DBNull as null lets database nulls from data binding behave the same as
				// a value that was never set.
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
			get { return nullToDisplay; }
			set { nullToDisplay = value; }
		}

		protected override void Render(HtmlTextWriter writer)
		{
			if (Money != null && Money != DBNull.Value)
			{
				// The cast needs a boxed decimal: an int or double stored in Money throws
				// InvalidCastException at render.
				this.Text = Formatter.FormatMoneyForAdmin((Decimal)Money);
			}
			// The placeholder is used only when Text is still empty, so a Text the page set itself
			// survives when Money is null.
			if (string.IsNullOrEmpty(this.Text))
			{
				this.Text = Globals.HtmlEncode(NullToDisplay);
			}
			base.Render(writer);
		}
	}
}
