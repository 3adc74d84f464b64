/*
 * ImageLinkButton with a fixed ID. When rendered without Text, it shows the "UserProductReviews"
 * global resource key "IDS_Label_Reply".
 */
using System.Web.UI;
using System.Web;
using Lanvoza.Web.Controls;


namespace Lanvoza.Web.Tags
{
    /// <summary>
    /// …Ë÷√Ω·’“Õº∆¨¡¥Ω””Ó“≥√Ê¿‡º∞∆‰◊”Ó
    /// </summary>
    public class Private_Comment_CommRevertImageLinkButton : ImageLinkButton
    {
        /// <summary>
        /// Same value as the TagID of Private_Comment_CommRevertButton and
        /// Private_Comment_CommRevertLinkButton, so one FindControl call matches whichever a
        /// template holds.
        /// </summary>
        public const string TagID = "btn_Private_Comment_CommRevertButton";
        public Private_Comment_CommRevertImageLinkButton()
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
