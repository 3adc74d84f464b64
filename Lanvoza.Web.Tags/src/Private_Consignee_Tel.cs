/*
 * Literal that binds the current data item's TelPhone field and renders it HTML-encoded,
 * optionally shortened to Length characters followed by TextDot. Its ID is fixed to
 * lit_Private_Consignee_Tel, because the constructor sets it and the ID setter ignores
 * assignments.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.Web.Controls;
using System.Web;
namespace Lanvoza.Web.Tags
{
	public class Private_Consignee_Tel : Literal
	{
		public Private_Consignee_Tel()
		{
			base.ID = TagID;
		}
		public const string TagID = "lit_Private_Consignee_Tel";

		/// <summary>
		/// Length starts at 0, meaning no cutting, and TextDot starts at "..."; both can be set
		/// from markup through the public properties below.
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
            // Page.GetDataItem yields the enclosing template's current item. Null or DBNull keeps
            // Text, and any other value is cast to string before base.OnDataBinding raises
            // DataBinding.
            object obj = DataBinder.Eval(Page.GetDataItem(), "TelPhone");
            if (obj != null && obj != System.DBNull.Value)
            {
                this.Text = (string)obj;
            }
            
            base.OnDataBinding(e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            
            // A Length of 0 or less disables cutting; with Length 4, "0101234" renders "0101...".
            // The HTML-encoded, shortened text is assigned back to Text before the base control renders it.
            if (Length > 0 && Length < Text.Length)
            {
                Text = HttpUtility.HtmlEncode(Text.Substring(0,length)) + TextDot;
            }
            else
            {
                Text = HttpUtility.HtmlEncode(Text);
            }

            base.Render(writer);
        }
	}
}
