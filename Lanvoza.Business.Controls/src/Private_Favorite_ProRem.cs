/*
 * A literal that shows the bound item's Remark. During data binding it copies the field into Text,
 * and at render time it cuts the text down to Length characters followed by TextDot.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Serialization;

namespace Lanvoza.Business.Controls
{
	public class Private_Favorite_ProRem : Literal
	{
		public const string TagID = "lit_Private_Favorite_ProRem";

		private int length;

		public int Length
		{
			get { return length; }
			set { length = value; }
		}

		private string textDot = "...";

		public string TextDot
		{
			get { return textDot; }
			set { textDot = value; }
		}

		public Private_Favorite_ProRem()
		{
			this.ID = TagID;
		}

		/// <summary>
		/// Reads return the base control's ID. The setter ignores every value it is given.
		/// </summary>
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
			object obj2 = DataBinder.Eval(Page.GetDataItem(), "Remark");
			// Text is kept as it was when the field is null or DBNull.
			if (obj2 != null && !DBNull.Value.Equals(obj2))
			{
				this.Text = (string)obj2;
			}
			base.OnDataBinding(e);
		}

		protected override void Render(HtmlTextWriter writer)
		{
			// A Length of 0 or less turns truncation off. For example, Length 10 with a
			// 25-character remark renders the first 10 characters plus "...", 13 characters in
			// all. A 10-character remark is left whole.
			if (Length > 0 && Length < this.Text.Length)
			{
				this.Text = Text.Substring(0, length) + TextDot;
			}
			base.Render(writer);
		}
	}
}
