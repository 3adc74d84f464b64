/*
 * Literal that binds the current data item's ShipTo field and renders it HTML-encoded, optionally
 * cut to Length characters followed by TextDot. Its ID is fixed to lit_Private_Consignee_Name.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.Web.Controls;
using System.Web;
namespace Lanvoza.Web.Tags
{
	public class Private_Consignee_Name : Literal
	{
		public Private_Consignee_Name()
		{
			base.ID = TagID;
		}
		public const string TagID = "lit_Private_Consignee_Name";

		/// <summary>
		/// Length 0, the default, or any negative value disables cutting; TextDot defaults to "..."
		/// and is appended without encoding.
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
            // Null or DBNull leaves Text as it was; any other ShipTo value must be a string for
            // the cast.
            object obj = DataBinder.Eval(Page.GetDataItem(), "ShipTo");
            if (obj != null && obj != System.DBNull.Value)
            {
                this.Text = (string)obj;
            }
            
            base.OnDataBinding(e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            
            // With Length 2, "ABCDE" renders as "AB...", while Length 5 or more renders "ABCDE"
            // unchanged.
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
