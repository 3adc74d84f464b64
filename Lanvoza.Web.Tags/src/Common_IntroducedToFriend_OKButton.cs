/*
 * A Button with a fixed ID. When no Text was given, it takes its caption at render time from the
 * global resource class "IntroducedToFriend", key "IDS_Button_OK".
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_IntroducedToFriend_OKButton : Button
    {
        public const string TagID = "btn_Common_IntroducedToFriend_OKButton";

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

        /// <summary>
        /// 构造此按钮
        /// </summary>
        public Common_IntroducedToFriend_OKButton()
        {
            base.ID = TagID;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(Text))
            {
                // The check runs on each render, so a caption set in markup or code always takes
                // the place of the resource value.
                Text = (string)HttpContext.GetGlobalResourceObject("IntroducedToFriend", "IDS_Button_OK");
            }
            base.Render(writer);
        }
    }
}
