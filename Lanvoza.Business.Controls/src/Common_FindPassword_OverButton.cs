/*
 * A button whose caption, if still empty when the page renders, is taken from the global resource
 * class ForgotPassword under the key IDS_Button_Over. Any caption set earlier is kept.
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
	public class Common_FindPassword_OverButton : Button
	{
		public const string TagID = "btn_Common_FindPassword_OverButton";

		public Common_FindPassword_OverButton()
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

		protected override void Render(HtmlTextWriter writer)
		{
			if (String.IsNullOrEmpty(this.Text))
			{
				// The resource lookup is cast to string, so it must resolve to text or to null.
				this.Text = (string)HttpContext.GetGlobalResourceObject("ForgotPassword", "IDS_Button_Over");
			}
			base.Render(writer);
		}
	}
}
