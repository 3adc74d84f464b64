/*
 * A search submit button with a fixed ID, so the other search controls can refer to it by TagID.
 * It skips page validation and uses a localized search caption when no text is set.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public class Private_Search_Button : Button
    {
        public const string TagID = "btn_Private_Search_Button";

        protected override void Render(HtmlTextWriter writer)
        {
            // The caption is filled at render time, so any Text set earlier wins.
            if (string.IsNullOrEmpty(Text))
            {
                Text = HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Search") as string;
            }
            base.Render(writer);
        }

        /// <summary>
        /// Assignments are ignored, which keeps the ID fixed at TagID.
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

        public Private_Search_Button()
        {
            base.ID = TagID;
            base.CausesValidation = false;
        }
    }
}
