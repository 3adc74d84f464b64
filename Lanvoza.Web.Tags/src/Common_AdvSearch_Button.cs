/*
 * Three search controls, a plain button, an image button and a link button, share one TagID, so
 * whichever a skin uses is found under that ID. Each fixes its ID in the constructor and ignores
 * later ID assignments. At render time each fills Text from the ProductSearchs resource class only
 * when no Text was given, so a caption set in markup takes precedence.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
	public class Common_AdvSearch_Button : System.Web.UI.WebControls.Button
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "btn_Common_AdvSearch_Button";

		public Common_AdvSearch_Button()
		{
			base.ID = TagID;
		}

		public override string ID { get { return base.ID; } set { } }
		protected override void Render(HtmlTextWriter writer)
		{
			if (String.IsNullOrEmpty(this.Text))
				this.Text = (string)HttpContext.GetGlobalResourceObject("ProductSearchs", "IDS_Button_Search");

			base.Render(writer);
		}
	}

	public class Common_AdvSearch_ImageButton : Lanvoza.Web.Controls.HiImageButton
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "btn_Common_AdvSearch_Button";

		public Common_AdvSearch_ImageButton()
		{
			base.ID = TagID;
		}

		public override string ID { get { return base.ID; } set { } }
		/// <summary>
		/// HiImageButton gets the same caption fallback through its Text property.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
			if (String.IsNullOrEmpty(this.Text))
				this.Text = (string)HttpContext.GetGlobalResourceObject("ProductSearchs", "IDS_Button_Search");

			base.Render(writer);
		}
	}

	public class Common_AdvSearch_LinkButton : LinkButton
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "btn_Common_AdvSearch_Button";

		public Common_AdvSearch_LinkButton()
		{
			base.ID = TagID;
		}

		public override string ID { get { return base.ID; } set { } }

		protected override void Render(HtmlTextWriter writer)
		{
			if (String.IsNullOrEmpty(this.Text))
			{
				this.Text = (string)HttpContext.GetGlobalResourceObject("ProductSearchs", "IDS_Button_Search");
			}

			base.Render(writer);
		}
	}
}
