/*
 * Submit Button with a fixed ID whose empty caption is filled at render time from the
 * UserProductReviews IDS_Label_Reply resource.
 */
using System.Web;
using System.Web.UI;

namespace Lanvoza.Business.Controls
{
    public class Private_Comment_CommRevertButton : System.Web.UI.WebControls.Button
    {
        public const string TagID = "btn_Private_Comment_CommRevertButton";

        public Private_Comment_CommRevertButton()
        {
            base.ID = "btn_Private_Comment_CommRevertButton";
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // Text set in markup or code is kept.
            if (string.IsNullOrEmpty(Text))
            {
                Text = (string)HttpContext.GetGlobalResourceObject("UserProductReviews", "IDS_Label_Reply");
            }
            base.Render(writer);
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            // The setter discards values, which keeps ID equal to TagID.
            set
            {
            }
        }
    }
}
