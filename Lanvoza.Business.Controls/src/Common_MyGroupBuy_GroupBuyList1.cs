/*
 * Wraps a skin-loaded Repeater, rptListItems, so page code can give it a source and bind it
 * through this control. OnInit picks the built-in skin when SkinName is null and otherwise uses
 * SkinName as the skin file.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_MyGroupBuy_GroupBuyList1 : TemplatedWebControl
    {
        public const string TagID = "list_Common_MyGroupBuy_GroupBuyList1";

        public Common_MyGroupBuy_GroupBuyList1()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        protected override void OnInit(System.EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Common_MyGroupBuy/Skin-Common_MyGroupBuy_GroupBuyList1.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.rptListItems = (Repeater)this.FindControl("rptListItems");
        }

        Repeater rptListItems;
        [Browsable(false)]
        public object DataSource
        {
            get { return this.rptListItems.DataSource; }
            set
            {
                // EnsureChildControls makes sure the Repeater has been found before the value is
                // stored on it.
                this.EnsureChildControls();
                this.rptListItems.DataSource = value;
            }
        }

        public override void DataBind()
        {
            this.EnsureChildControls();
            // When no source is set, the bind is skipped and the Repeater keeps its current items.
            if (this.rptListItems.DataSource != null)
            {
                this.rptListItems.DataBind();
            }
        }
    }
}
