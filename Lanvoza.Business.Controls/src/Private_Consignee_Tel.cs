/*
 * Literal that shows the TelPhone field of the data item being bound, HTML-encoded. It can
 * optionally be cut to Length characters followed by TextDot.
 */
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Lanvoza.Business.Controls
{
	public class Private_Consignee_Tel : Literal
	{
		public const string TagID = "lit_Private_Consignee_Tel";
		private int length;
        private string textDot = "...";

		public Private_Consignee_Tel()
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

		protected override void OnDataBinding(System.EventArgs e)
		{
			// A null or DBNull TelPhone keeps the previous Text, and a non-string value fails the
			// cast.
			object telPhone = DataBinder.Eval(this.Page.GetDataItem(), "TelPhone");
			if (((telPhone != null) && (telPhone != System.DBNull.Value)))
			{
				base.Text = (string)telPhone;
			}

			base.OnDataBinding(e);
		}

		protected override void Render(HtmlTextWriter writer)
		{
			// Only a positive Length shorter than the text truncates. TextDot is appended after
			// the cut and can be set to any string, including empty.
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
