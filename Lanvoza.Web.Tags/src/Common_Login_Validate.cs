/*
 * A DefaultButtonTextBox with a fixed ID whose constructor stores Common_Login_Button.TagID in its
 * Button property. That value is also the ID of the image and link login buttons.
 */
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
    public class Common_Login_Validate : DefaultButtonTextBox
    {
        public const string TagID = "txt_Common_Login_Validate";

        public Common_Login_Validate()
        {
            base.ID = Common_Login_Validate.TagID;
            this.Button = Common_Login_Button.TagID;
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
    }
}
