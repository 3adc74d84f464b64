/*
 * Button with a fixed ID. When rendered without Text, it shows the "UserProductReviews" global
 * resource key "IDS_Label_Reply".
 */
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;
namespace Lanvoza.Web.Tags
{
    /// <summary>
    /// …Ë÷√Ω·’“¿‡º∞∆‰◊”Ó
    /// </summary>
    public class Private_Comment_CommRevertButton : Button
    {
        /// <summary>
        /// Same value as the TagID of the CommRevert image-link and link-button classes, so one
        /// FindControl call with this ID matches whichever a template holds.
        /// </summary>
        public const string TagID = "btn_Private_Comment_CommRevertButton";
        public Private_Comment_CommRevertButton()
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
            // Set after view state is saved, so it is looked up again on every render.
            if (string.IsNullOrEmpty(Text))
            {
                Text = (string)HttpContext.GetGlobalResourceObject("UserProductReviews", "IDS_Label_Reply");
            }
            base.Render(writer);
        }
    }
}
