/*
 * A link button whose constructor sets its ID to TagID and whose caption, if still empty when the
 * page renders, is filled from the global resource class ForgotPassword under the key
 * IDS_Button_Find.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Serialization;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Lanvoza.Common;


namespace Lanvoza.Business.Controls
{
	public class btn_Common_FindPassword_FindButton : LinkButton
	{
		public const string TagID = "btn_Common_FindPassword_FindButton";

		public btn_Common_FindPassword_FindButton()
		{
			base.ID = TagID;
		}

		public override string ID
		{
			get
			{
				return base.ID;
			}
			// The setter ignores every value, so markup or code cannot rename the control after
			// construction.
			set
			{
			}
		}

		protected override void Render(HtmlTextWriter writer)
		{
			if (String.IsNullOrEmpty(this.Text))
			{
				// This only runs when no caption was set beforehand, so text from markup or code
				// takes priority over the resource.
				this.Text = (string)HttpContext.GetGlobalResourceObject("ForgotPassword", "IDS_Button_Find");
			}
			base.Render(writer);
		}
	}
}
