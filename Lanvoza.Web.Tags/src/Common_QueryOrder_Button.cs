/*
 * Button whose ID is pinned to TagID and whose caption defaults to the IDS_Label_Refer text of the
 * OrderStatusDetails global resources when nothing else was set.
 */
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Lanvoza.Web.Tags
{
    public class Common_QueryOrder_Button : Button
    {
        public Common_QueryOrder_Button()
        {
            base.ID = TagID;
        }

        public const string TagID = "btn_Common_QueryOrder_Button";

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
            // Done at render time, after markup and code have had their chance to set Text, so
            // only a null or empty caption is replaced.
            if (string.IsNullOrEmpty(Text))
            {
                Text = (string)HttpContext.GetGlobalResourceObject("OrderStatusDetails", "IDS_Label_Refer");
            }
            base.Render(writer);
        }
    }
}
