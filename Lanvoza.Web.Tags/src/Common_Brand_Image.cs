/*
 * Writes one img tag for an image address kept in view state, with an onload attribute that calls
 * a client-side ResizeImage with the control's integer Width and Height. Nothing is written when
 * the address is null or empty.
 */
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
	/// <summary>
	/// «∆∑Õº∆¨±Í«©¿‡º∞∆‰◊”¿‡
	/// </summary>
	public class Common_Brand_Image : WebControl
	{
		public const string TagID = "img_Common_Brand_Image";
		public override string ID
		{
			get
			{
				return base.ID;
			}
			// Assignments are dropped, so the ID stays TagID even when markup or code sets
			// another.
			set
			{
			}
		}
	
		/// <summary>
		/// Width and Height live in plain fields rather than view state, so a value set in code is
		/// lost on postback unless set again.
		/// </summary>
		private int width = 100;
		
		private int height = 60;
		
		public Common_Brand_Image():base()
		{
			base.ID = TagID;
		}

		/// <summary>
		/// Base rendering is not called, so no wrapping tag or style attributes appear, only the
		/// img markup. With the defaults the attribute reads ResizeImage(this,100,60).
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
			if (!string.IsNullOrEmpty(ImageURL))
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.AppendFormat("<img ID='imgProducts' runat='server' Src='{0}' onload='ResizeImage(this,{1},{2})' />", ImageURL, Width,Height);
				writer.Write(stringBuilder.ToString());
			}
		}
		
		
		/// <summary>
		/// …Ë÷√∆∑ÕÀÕº∆¨øÌ∂»
		/// </summary>
		public int Width {
			get
			{
				return width; 
			}
			set 
			{
				width = value; 
			}
		}
		
		/// <summary>
		/// …Ë÷√∆∑ÕÀÕº∆¨∏ﬂ∂»
		/// </summary>
		public int Height 
		{
			get
			{
				return height; 
			}
			set 
			{
				height = value; 
			}
		}
		
		public string ImageURL
		{
			get
			{
				// Null until assigned; kept in view state, so it survives postbacks.
				if (this.ViewState["ImageURL"] == null)
				{
					return null;
				}
				return (string)this.ViewState["ImageURL"];
			}
			set
			{
				this.ViewState["ImageURL"] = value;
			}
		}
	}
}
