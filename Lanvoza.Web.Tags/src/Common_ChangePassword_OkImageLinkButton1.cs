/*
 * ImageLinkButton with a fixed ID. When its Text is null or empty at render, it takes the text
 * from the "UpdatePassword" global resource key "IDS_Button_OK".
 */
using System.Web;
using System.Web.UI;
using Lanvoza.Web.Controls;


namespace Lanvoza.Web.Tags
{
    public class Common_ChangePassword_OkImageLinkButton1 : ImageLinkButton
    {
        /// <summary>
        /// Same value as the TagID of Common_ChangePassword_OkButton1 and
        /// Common_ChangePassword_OkLinkButton1, so FindControl with this ID matches whichever of
        /// them a template holds.
        /// </summary>
        public const string TagID = "btn_Common_ChangePassword_OkButton1";

        public Common_ChangePassword_OkImageLinkButton1()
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
            // Ignores assignments, keeping TagID.
            set
            {
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(Text))
            {
                Text = (string)HttpContext.GetGlobalResourceObject("UpdatePassword", "IDS_Button_OK");
            }
            base.Render(writer);
        }
    }
}
