/*
 * A LinkButton with a fixed ID that, at render time, fills an empty Text from resource
 * "IntroducedToFriend", key "IDS_Button_OK". Its TagID value matches the other two OK-button
 * classes.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_IntroducedToFriend_OKLinkButton : LinkButton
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
        public Common_IntroducedToFriend_OKLinkButton()
        {
            base.ID = TagID;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(Text))
            {
                // This is skipped whenever Text already holds a caption, so explicit text always
                // wins over the resource string.
                Text = (string)HttpContext.GetGlobalResourceObject("IntroducedToFriend", "IDS_Button_OK");
            }
            base.Render(writer);
        }
    }
}
