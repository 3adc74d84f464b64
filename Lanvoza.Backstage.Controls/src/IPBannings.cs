/*
 * Administers banned IP addresses and address ranges in a repeater. Single addresses and ranges
 * come back from IPBanningData.Merge as one list. While binding, each row's delete link records
 * the row's runtime type name and key, and both the per-row delete and the checked-rows delete
 * dispatch on that type name to the matching delete call. Adding validates the inputs with
 * IPAddress.Parse and stores either a range or a single address.
 */
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using System;
using System.Web;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System.Web.UI.WebControls;
using System.Globalization;
using System.Web.UI;

namespace Lanvoza.Backstage.Controls
{
    [ ParseChildren(true)]
    [PrivilegeCheck(Resource.IPBanning_ManagePage)]
    public class IPBannings : AdminFramedTemplatedWebControl
    {
        private Repeater rptIPList;
        private IButton btnAddIPAddress;
        private TextBox txtIPAddress;
        private TextBox txtIPEnd;
        private IButton lkbtnDeleteCheck;
        private int i = 1;

        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                ExternalSkinFileName = "Admin/Shop/Skin-IPBannings.ascx";
            }
            else
            {
                ExternalSkinFileName = SkinName;
            }

            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            this.rptIPList = (Repeater)FindControl("rptIPList");
            this.btnAddIPAddress = ButtonManager.Create(FindControl("btnAddIPAddress"));

            this.txtIPAddress = (TextBox)FindControl("txtIPAddress");
            this.txtIPEnd = (TextBox)FindControl("txtIPEnd");

            this.lkbtnDeleteCheck = ButtonManager.Create(this.FindControl("lkbtnDeleteCheck"));
            // Handlers are attached on every request, before the first-GET bind, so that postback
            // events raised later in the page cycle reach them.
            rptIPList.ItemDataBound += this.rptIPList_ItemDataBound;
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
            rptIPList.ItemCommand += this.rptIPList_ItemCommand;
            this.lkbtnDeleteCheck.Click += this.lkbtnDeleteCheck_Click;
            this.btnAddIPAddress.Click += this.btnAddIPAddress_Click;

            if (!Page.IsPostBack)
            {
                this.BindData();
            }
        }

        /// <summary>
        /// Walks all repeater items and deletes those whose checkbox is ticked. The delete link in
        /// the same item says what the row holds: for a network its argument is parsed as an
        /// integer BannedId, and for an address its argument is the address text itself.
        /// </summary>
        private void lkbtnDeleteCheck_Click(object sender, System.EventArgs e)
        {
            int num = 0;
            foreach (RepeaterItem item in rptIPList.Items)
            {
                var cbxChecked = (CheckBox)item.FindControl("checkboxCol");
                var LinkButton = (LinkButton)item.FindControl("lbtnDelete");
                if (cbxChecked.Checked)
                {
                    num++;
                    if (LinkButton.CommandName == typeof(BannedNetwork).ToString())
                    {
                        var network = new BannedNetwork();
                        network.BannedId = int.Parse(LinkButton.CommandArgument, CultureInfo.InvariantCulture);
                        network.Date = DateTime.UtcNow;
                        IPBanningData.DeleteBannedNetwork(network);
                    }
                    else if (LinkButton.CommandName == typeof(BannedAddress).ToString())
                    {
                        var address = new BannedAddress();
                        address.Address = LinkButton.CommandArgument;
                        address.Date = DateTime.UtcNow;
                        IPBanningData.DeleteBannedAddress(address);
                    }
                }
            }
            // This counts ticked rows, not rows that matched a type, so a ticked row whose
            // CommandName matches neither type still counts.
            if (num == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("IPBannings", "IDS_ErrorMessage_DeleteUnCheck"), false, true);
            }
            else
            {
                BindData();
                ShowMsg((string)HttpContext.GetGlobalResourceObject("IPBannings", "IDS_Message_DeleteIPSuccess"), true);
            }
        }

        /// <summary>
        /// Single-row delete: the CommandName set during binding picks the branch, and the list is
        /// rebound so the removed row disappears. Any other command name does nothing.
        /// </summary>
        private void rptIPList_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            if (e.CommandName == typeof(BannedAddress).ToString())
            {
                var address = new BannedAddress();
                address.Address = e.CommandArgument.ToString();
                address.Date = DateTime.UtcNow;
                IPBanningData.DeleteBannedAddress(address);
                BindData();
                ShowMsg((string)HttpContext.GetGlobalResourceObject("IPBannings", "IDS_Message_DeleteIPSuccess"), true);
            }
            else if (e.CommandName == typeof(BannedNetwork).ToString())
            {
                var ban = new BannedNetwork();
                ban.BannedId = int.Parse(e.CommandArgument.ToString(), CultureInfo.InvariantCulture);
                ban.Date = DateTime.UtcNow;
                IPBanningData.DeleteBannedNetwork(ban);
                BindData();
                ShowMsg((string)HttpContext.GetGlobalResourceObject("IPBannings", "IDS_Message_DeleteIPSuccess"), true);
            }
        }

        /// <summary>
        /// Only data rows are handled; header, footer and separator items fall through the switch
        /// untouched.
        /// </summary>
        private void rptIPList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            switch (e.Item.ItemType)
            {
                case ListItemType.Item:
                case ListItemType.AlternatingItem:
                case ListItemType.SelectedItem:
                    {
                        var label = (Label)e.Item.FindControl("lblIPAddress");
                        var key = e.Item.DataItem as BannedAddress;
                        label.Text = key.ToString();
                        i++;
                        var LinkButton = (LinkButton)e.Item.FindControl("lbtnDelete");
                        // CommandName holds the runtime type name, not the declared type. That is
                        // what lets the delete handlers compare it with typeof(BannedAddress) or
                        // typeof(BannedNetwork).
                        LinkButton.CommandName = e.Item.DataItem.GetType().ToString();
                        LinkButton.CommandArgument = key.Key;
                        break;
                    }
            }
        }

        /// <summary>
        /// Blank start input returns without a message. The start is parsed only to validate it.
        /// The end is optional and is parsed only when non-blank. Any parse failure shows the
        /// invalid-address message and stores nothing.
        /// </summary>
        private void btnAddIPAddress_Click(object sender, System.EventArgs e)
        {
            System.Net.IPAddress endAddress = null;
            if (txtIPAddress.Text.Trim().Length == 0)
            {
                return;
            }
            try
            {
                System.Net.IPAddress.Parse(txtIPAddress.Text);
            }
            catch
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("IPBannings", "IDS_ErrorMessage_IPAddressInvalid"), false);
                return;
            }

            if (txtIPEnd.Text.Trim().Length > 0)
            {
                try
                {
                    endAddress = System.Net.IPAddress.Parse(txtIPEnd.Text);
                }
                catch
                {
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("IPBannings", "IDS_ErrorMessage_IPAddressInvalid"), false);
                    return;
                }
            }
            var network = new BannedNetwork();
            network.Address = this.txtIPAddress.Text;
            network.Date = System.DateTime.UtcNow;

            if (endAddress != null)
            {
                network.EndAddress = txtIPEnd.Text;
                IPBanningData.AddBannedNetwork(network);
            }
            else
            {
                IPBanningData.AddBannedAddress(network);
            }
            // The inputs are cleared only after a successful add, so a rejected entry stays in the
            // boxes for correction.
            this.txtIPAddress.Text = string.Empty;
            this.txtIPEnd.Text = string.Empty;
            this.BindData();
            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("IPBannings", "IDS_Message_AddBanningIPSuccess"), true);
        }
        /// <summary>
        /// Rebuilding from Merge reflects every change; apart from the first GET, this is the only
        /// place the repeater is rebound.
        /// </summary>
        private void BindData()
        {
            rptIPList.DataSource = IPBanningData.Merge();
            rptIPList.DataBind();
        }
    }
}
