/*
 * A Literal that takes the Title field of the current data item when data-bound and, when
 * rendering, cuts it to Length characters plus TextDot.
 */
using System;
using System.Web.UI.WebControls;
using System.Web;
using System.Web.UI;
using Lanvoza.Common;
namespace Lanvoza.Business.Controls
{
	public class Private_ArticleCenter_Title : Literal
	{
        public const string TagID = "lit_Private_ArticleCenter_Title";
		private int length;
        private string textDot = "...";

        public Private_ArticleCenter_Title()
        {
            base.ID = TagID;
        }
        public override string ID
        {
            get { return base.ID; }
            set { }
        }
		protected override void OnDataBinding(EventArgs e)
		{
			object title = DataBinder.Eval(this.Page.GetDataItem(), "Title");
			// The value is cast to string, so Title must be a string field; a null or DBNull value
			// keeps the current Text.
			if (title != null && title != DBNull.Value)
			{
				Text = (string)title;
			}
			base.OnDataBinding(e);
		}

		protected override void Render(HtmlTextWriter writer)
		{
			// Length 0 disables cutting; Length 5 makes Hello World read Hello...
			if (Length > 0 && Length < Text.Length)
			{
				Text = Text.Substring(0, length) + TextDot;
			}
			base.Render(writer);
		}

		public int Length
		{
			get
			{
				return this.length;
			}
			set
			{
				this.length = value;
			}
		}

		public string TextDot
		{
			get
			{
				return this.textDot;
			}
			set
			{
				this.textDot = value;
			}
		}
	}
}
