/*
 * Button with its ID pinned to TagID. At render time it uses the "UpdatePassword" global resource
 * key "IDS_Button_OK" when no Text is set.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
	public class Common_ChangePassword_OkButton3 : Button
	{
		public const string TagID = "btn_Common_ChangePassword_OkButton3";

		public Common_ChangePassword_OkButton3()
			: base()
		{
			base.ID = TagID;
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

		protected override void Render(HtmlTextWriter writer)
		{
            // Text is filled during Render, after view state is saved, so the resource is looked
            // up again on each render.
            if (string.IsNullOrEmpty(Text))
            {
                Text = (string)HttpContext.GetGlobalResourceObject("UpdatePassword", "IDS_Button_OK");
            }
            base.Render(writer);
		}
	}
}
