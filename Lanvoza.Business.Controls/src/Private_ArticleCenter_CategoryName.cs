/*
 * A Label that takes the Name field of the current data item when data-bound and, at render time,
 * shortens it to Length characters followed by TextDot.
 */
using System;
using System.Web.UI.WebControls;
using System.Web;
using System.Web.UI;
using Lanvoza.Common;
namespace Lanvoza.Business.Controls
{
	public class Private_ArticleCenter_CategoryName : Label
	{
        public const string TagID = "lit_Private_ArticleCenter_CategoryName";
		private int length;
        private string textDot = "...";

        public Private_ArticleCenter_CategoryName()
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
			object name = DataBinder.Eval(this.Page.GetDataItem(), "Name");
			if (name != null && name != DBNull.Value)
			{
				base.Text = (string)name;
			}

			base.OnDataBinding(e);
		}

		protected override void Render(HtmlTextWriter writer)
		{
			// Length 0 disables shortening; Length 4 turns Electronics into Elec..., so output can
			// exceed Length by TextDot's length.
			if (Length > 0 && Length < base.Text.Length)
			{
				// Done in Render, after view state is saved, so the stored Text keeps its full
				// length.
				base.Text = base.Text.Substring(0, length) + TextDot;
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
