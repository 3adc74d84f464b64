/*
 * Literal that takes its text from the Address field of the data item being bound and renders it
 * HTML-encoded. It can optionally cut the text to Length characters followed by TextDot.
 */
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Lanvoza.Business.Controls
{
	public class Private_Consignee_Address : Literal
	{
		public const string TagID = "lit_Private_Consignee_Address";
		private int length;
		private string textDot = "...";

		public Private_Consignee_Address()
		{
			base.ID = TagID;
			base.Mode = LiteralMode.Encode;
		}


		public override string ID
		{
			get
			{
				return base.ID;
			}
			set
			{
				// nothing
			}
		}

		/// <summary>
		/// A null or DBNull field leaves the previous Text in place, and a non-string value fails
		/// the cast.
		/// </summary>
		protected override void OnDataBinding(System.EventArgs e)
		{
			object address = DataBinder.Eval(this.Page.GetDataItem(), "Address");
			if (((address != null) && (address != System.DBNull.Value)))
			{
				base.Text = (string)address;
			}

			base.OnDataBinding(e);
		}

		protected override void Render(HtmlTextWriter writer)
		{
			// Example: Length 10 with a 15-character address renders the first 10 characters plus
			// '...', 13 in all. Length 0, the default, never truncates.
			if (Length > 0 && Length < base.Text.Length)
			{
				base.Text = base.Text.Substring(0, length) + TextDot;
			}

			base.Render (writer);
		}

		public int Length
		{
			get { return length; }
			set { length = value; }
		}

		public string TextDot
		{
			get { return textDot; }
			set { textDot = value;}
		}



	}
}
