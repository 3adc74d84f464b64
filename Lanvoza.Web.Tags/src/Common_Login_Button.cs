/*
 * A Button whose ID is fixed to TagID, the value that Common_Login_Password and
 * Common_Login_Validate store in their Button property. Its Render override adds nothing to the
 * base Button.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_Login_Button : Button
    {
        public const string TagID = "btn_Common_Login_Button";

        public Common_Login_Button()
        {
            base.ID = Common_Login_Button.TagID;
        }

        /// <summary>
        /// 重写ID
        /// </summary>
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            { }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
        }
    }
}
