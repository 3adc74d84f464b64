/*
 * A literal that, while being data-bound, copies the current data item's ConsultationText field
 * into its Text.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
    public class Private_ReferAndRevert_Refer : Literal
    {
        public const string TagID = "lit_Private_ReferAndRevert_Refer";

        public Private_ReferAndRevert_Refer()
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

        protected override void OnDataBinding(System.EventArgs e) 
        {
            // Page.GetDataItem only returns a value inside a data-binding context, such as a
            // repeater item template, and throws otherwise.
            object dataItem = DataBinder.Eval(this.Page.GetDataItem(), "ConsultationText");

            // Null or DBNull leaves Text unchanged. Any other value is cast to string, so a
            // non-string field would throw here.
            if (dataItem != null && dataItem!=DBNull.Value)
            {
                Text = (string)dataItem;
            }
            base.OnDataBinding(e);
        }
    }
}
