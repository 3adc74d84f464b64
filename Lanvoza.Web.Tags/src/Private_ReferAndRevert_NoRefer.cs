/*
 * Outputs the consultation text of the item being data bound as an HTML-encoded Literal with a
 * fixed ID.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;

namespace Lanvoza.Web.Tags
{
    public class Private_ReferAndRevert_NoRefer : Literal
    {
        public const string TagID = "lit_Private_ReferAndRevert_NoRefer";


        public Private_ReferAndRevert_NoRefer()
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
        protected override void OnDataBinding(EventArgs e)
        {
            // A null or DBNull leaves Text as set in markup. HtmlEncode turns characters such as <
            // and & into entities, so the text renders as text and not as markup.
            object consultationText = DataBinder.Eval(this.Page.GetDataItem(), "ConsultationText");

            if (consultationText != null && consultationText != DBNull.Value)
            {
                this.Text = HttpUtility.HtmlEncode((string)consultationText);
            }
            base.OnDataBinding(e);
        }
    }
}
