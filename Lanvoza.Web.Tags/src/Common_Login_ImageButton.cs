using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
    /// <summary>
    /// An HiImageButton that carries the same ID value as Common_Login_Button, which is the ID the
    /// login text boxes store in their Button property.
    /// </summary>
    public class Common_Login_ImageButton : HiImageButton
    {
        public const string TagID = "btn_Common_Login_Button";

        public Common_Login_ImageButton()
        {
            base.ID = Common_Login_ImageButton.TagID;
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
