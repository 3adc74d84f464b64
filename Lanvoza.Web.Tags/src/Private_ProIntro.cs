/*
 * Literal that shows the bound item's ShortDescription, cut to Length characters plus TextDot when
 * Length is set. A null or DBNull value leaves Text unchanged.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
	public class Private_ProIntro : Literal
	{
		private string textDot = "...";
		private int? length;
		public int? Length
		{
			get { return length; }
			set { length = value; }
		}
		public string TextDot
		{
			get { return textDot; }
			set { textDot = value; }
		}

		protected override void OnDataBinding(System.EventArgs e)
		{
			object shortDescription = System.Web.UI.DataBinder.Eval(Page.GetDataItem(), "ShortDescription");
			if (shortDescription != null && shortDescription != System.DBNull.Value)
			{
				Text = shortDescription.ToString();
				if (Length != null)
				{
					// Example: Length 10 and a 15-character text give the first 10 characters plus
					// TextDot, 13 characters with the default "...". Text of exactly Length
					// characters is left whole.
					if ((Text.Length > Length))
					{
						Text = Text.Substring(0, Length.Value) + TextDot;
					}
				}
			}

			base.OnDataBinding(e);
		}
	}
}
