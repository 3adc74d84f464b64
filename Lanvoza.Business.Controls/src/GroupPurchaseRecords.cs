/*
 * Shows the purchase records of the product named by the productId query value in a DataList taken
 * from the control's skin. The list is hidden when there are no records, and binding happens only
 * on the first request.
 */
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using System.Web.UI;
using Lanvoza.Common;
using System.Collections.Generic;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class GroupPurchaseRecords : TemplatedWebControl
    {
        private DataList dlGroupPurchaseRecords;

        protected override void OnInit(System.EventArgs e)
        {
            // Without a SkinName the default skin file is used. Either skin must contain a
            // DataList with the ID dlGroupPurchaseRecords.
            if (SkinName == null)
            {
                ExternalSkinFileName = "Tags/Skin-GroupPurchaseRecords.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName; 
            }
            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            dlGroupPurchaseRecords = (DataList)this.FindControl("dlGroupPurchaseRecords");
            // Postbacks skip binding and rely on the DataList restoring its items from view state.
            if (!Page.IsPostBack)
            {
                BindList();
            }
        }

        /// <summary>
        /// Public, so a page can call it again to rebind after the records change.
        /// </summary>
        public void BindList()
        {
            // 0 is passed as SafeInt's fallback for the productId query value.
            IList<GroupPurchaseRecordsInfo> records = UserControlPanel.GetGroupPurchaseRecords(Globals.SafeInt(Page.Request.QueryString["productId"], 0));
            if (records.Count > 0)
            {
                dlGroupPurchaseRecords.DataSource = records;
                dlGroupPurchaseRecords.DataBind();
            }
            else
            {
                dlGroupPurchaseRecords.Visible = false;
            }
        }

    }
}
