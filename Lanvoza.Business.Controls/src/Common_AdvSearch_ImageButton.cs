/*
 * An HiImageButton with the fixed ID TagID, the same ID string as the Button and LinkButton search
 * variants. It is captioned from the ProductSearchs resource IDS_Button_Search when Text is empty.
 */
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
	public class Common_AdvSearch_ImageButton : HiImageButton
	{
        public const string TagID = "btn_Common_AdvSearch_Button";
        public Common_AdvSearch_ImageButton()
        {
            base.ID = TagID;
        }
        public override string ID
        {
            get { return base.ID; }
            set { }
        }
        protected override void Render(HtmlTextWriter writer)
        {
            // Checked at render, so Text set earlier by page or markup wins.
            if (string.IsNullOrEmpty(Text))
            {
                Text = (string)HttpContext.GetGlobalResourceObject("ProductSearchs", "IDS_Button_Search");
            }
            base.Render(writer);
        }

	}
}
