/*
 * Literal that binds the current data item's CellPhone field and renders it HTML-encoded,
 * optionally shortened to Length characters plus TextDot. Its ID is fixed to
 * lit_Private_Consignee_CellPhone.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.Web.Controls;
using System.Web;
namespace Lanvoza.Web.Tags
{
	public class Private_Consignee_CellPhone : Literal
	{
		public Private_Consignee_CellPhone()
		{
			base.ID = TagID;
		}
		public const string TagID = "lit_Private_Consignee_CellPhone";

		/// <summary>
		/// Length defaults to 0, which disables cutting; the TextDot suffix defaults to "..." and
		/// is written unencoded.
		/// </summary>
		private int length = 0;
		private string textDot = "...";

		public int Length
		{
			get { return length; }
			set { length = value; }
		}

		public string TextDot
		{
			get { return textDot; }
			set { textDot = value; }
		}

		public override string ID
		{
			get
			{
				return base.ID;
			}
			set
			{
			}
		}
		protected override void OnDataBinding(EventArgs e)
		{
			// Null or DBNull keeps the current Text; any other value is cast to string. Text is
			// set before base.OnDataBinding raises DataBinding, so handlers see the bound value.
			object obj = DataBinder.Eval(Page.GetDataItem(), "CellPhone");
			if (obj != null && obj != System.DBNull.Value)
			{
				this.Text = (string)obj;
			}

			base.OnDataBinding(e);
		}

		protected override void Render(HtmlTextWriter writer)
		{

			// With Length 4, "1234567" renders as "1234...".
			if (Length > 0 && Length < Text.Length)
			{
				Text = HttpUtility.HtmlEncode(Text.Substring(0, length)) + TextDot;
			}
			else
			{
				Text = HttpUtility.HtmlEncode(Text);
			}

			base.Render(writer);
		}
	}
}
