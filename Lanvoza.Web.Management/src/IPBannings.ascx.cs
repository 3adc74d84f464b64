/*
 * Lets an administrator list, add and delete IP bans, where a ban is either a single address or a
 * start–end range. BindData loads IPBanningData.Merge() into the repeater. For each bound row,
 * ItemDataBound stores the data item's runtime type name and key on that row's delete button. Both
 * delete paths read those two values back to choose between DeleteBannedNetwork, given an integer
 * id, and DeleteBannedAddress, given the key text. Every successful add or delete rebinds the list
 * before showing its resource message.
 */
namespace Lanvoza.Web.Management
{
    using Lanvoza.StoreManagement.Components;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System;
    using System.Net;
    using Lanvoza.Web.Controls;
    using System.Globalization;
    using Lanvoza.SystemServices;
    using IPBanningData = Lanvoza.SystemServices.IPBanningData;

    [ParseChildren(true), AdministerCheck(true)]
    public class IPBannings : AdminFramedTemplatedWebControl
    {
        private IButton btnAddIPAddress;
        private IButton lkbtnDeleteCheck;
        private int itemCount = 1;
        private Repeater rptIPList;
        private TextBox txtIPAddress;
        private TextBox txtIPEnd;

        protected override void AttachChildControls()
        {
            this.rptIPList = (Repeater)this.FindControl("rptIPList");
            this.btnAddIPAddress = ButtonManager.Create(this.FindControl("btnAddIPAddress"));
            this.txtIPAddress = (TextBox)this.FindControl("txtIPAddress");
            this.txtIPEnd = (TextBox)this.FindControl("txtIPEnd");
            this.lkbtnDeleteCheck = ButtonManager.Create(this.FindControl("lkbtnDeleteCheck"));
            this.rptIPList.ItemDataBound += new RepeaterItemEventHandler(this.rptIPList_ItemDataBound);
            CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
            this.rptIPList.ItemCommand += new RepeaterCommandEventHandler(this.rptIPList_ItemCommand);
            this.lkbtnDeleteCheck.Click += new EventHandler(this.lkbtnDeleteCheck_Click);
            this.btnAddIPAddress.Click += new EventHandler(this.btnAddIPAddress_Click);
            // Binds only on the first request; postbacks reuse the repeater items restored from
            // view state, so the delete handlers see the rows, check boxes and button commands the
            // user saw.
            if (!base.Page.IsPostBack)
            {
                this.BindData();
            }
        }

        private void lkbtnDeleteCheck_Click(object sender, EventArgs e)
        {
            int checkedCount = 0;
            foreach (RepeaterItem item in this.rptIPList.Items)
            {
                // Each row must hold checkboxCol and lbtnDelete; the button's CommandName and
                // CommandArgument were set in rptIPList_ItemDataBound.
                CheckBox box = (CheckBox)item.FindControl("checkboxCol");
                LinkButton button = (LinkButton)item.FindControl("lbtnDelete");
                if (box.Checked)
                {
                    checkedCount++;
                    // A checked row whose CommandName matches neither type name is counted as
                    // checked but nothing is deleted for it.
                    if (button.CommandName == typeof(BannedNetwork).ToString())
                    {
                        // The key is parsed as an invariant-culture integer; text that does not
                        // parse throws FormatException and stops the loop, while deletions already
                        // made for earlier rows stay done.
                        IPBanningData.DeleteBannedNetwork(new BannedNetwork { 
                            BannedId = int.Parse(button.CommandArgument, CultureInfo.InvariantCulture), 
                            Date = DateTime.Now
                        });
                    }
                    else if (button.CommandName == typeof(BannedAddress).ToString())
                    {
                        IPBanningData.DeleteBannedAddress(new BannedAddress { 
                            Address=button.CommandArgument, Date = DateTime.Now });
                    }

                }
            }
            // With no row checked, an error is shown and the list is not rebound.
            if (checkedCount == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("IPBannings", "IDS_ErrorMessage_DeleteUnCheck"), false, true);
            }
            else
            {
                this.BindData();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("IPBannings", "IDS_Message_DeleteIPSuccess"), true);
            }
        }

        private void rptIPList_ItemCommand(object sender, RepeaterCommandEventArgs e)
        {
            // Single-row delete from a row's own button, routed by the same type-name CommandName
            // as the checked-rows delete.
            if (e.CommandName == typeof(BannedAddress).ToString())
            {
                IPBanningData.DeleteBannedAddress(new BannedAddress { Address = e.CommandArgument.ToString(), Date = DateTime.Now
                });
                this.BindData();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("IPBannings", "IDS_Message_DeleteIPSuccess"), true);
            }
            else if (e.CommandName == typeof(BannedNetwork).ToString())
            {
                IPBanningData.DeleteBannedNetwork(new BannedNetwork { BannedId = int.Parse(e.CommandArgument.ToString(), CultureInfo.InvariantCulture), Date = DateTime.Now });
                this.BindData();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("IPBannings", "IDS_Message_DeleteIPSuccess"), true);
            }
        }

        private void rptIPList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Only data rows are handled; header, footer and separator items fall through the
            // switch unchanged.
            switch (e.Item.ItemType)
            {
                case ListItemType.Item:
                case ListItemType.AlternatingItem:
                case ListItemType.SelectedItem:
                    {
                        Label label = (Label)e.Item.FindControl("lblIPAddress");
                        BannedAddress address = e.Item.DataItem as BannedAddress;
                        label.Text = address.ToString();
                        this.itemCount++;
                        LinkButton button = (LinkButton)e.Item.FindControl("lbtnDelete");
                        // Uses the runtime type of the data item, not the BannedAddress it was
                        // cast to, so rows whose item is a BannedNetwork carry that type's name
                        // and are later sent to DeleteBannedNetwork.
                        button.CommandName = e.Item.DataItem.GetType().ToString();
                        // For network rows this key must be an integer string, because both delete
                        // handlers read it back with int.Parse.
                        button.CommandArgument = address.Key;
                        break;
                    }
            }


        }

        private void btnAddIPAddress_Click(object sender, EventArgs e)
        {
            // The start text is parsed only to validate it; address records just the parsed end
            // address, and whether it is set decides between a range ban and a single-address ban.
            IPAddress address = null;
            // An empty or whitespace-only start field does nothing and shows no message.
            if (this.txtIPAddress.Text.Trim().Length != 0)
            {
                try
                {
                    IPAddress.Parse(this.txtIPAddress.Text);
                }
                catch
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("IPBannings", "IDS_ErrorMessage_IPAddressInvalid"), false);
                    return;
                }
                // A whitespace-only end field counts as empty, so the ban is stored as a single
                // address.
                if (this.txtIPEnd.Text.Trim().Length > 0)
                {
                    try
                    {
                        address = IPAddress.Parse(this.txtIPEnd.Text);
                    }
                    catch
                    {
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("IPBannings", "IDS_ErrorMessage_IPAddressInvalid"), false);
                        return;
                    }
                }
                BannedNetwork bannedNetwork = new BannedNetwork{
                    Address = txtIPAddress.Text,
                    Date = DateTime.Now};
                   
                if (address != null)
                {
                    bannedNetwork.EndAddress = this.txtIPEnd.Text;
                    IPBanningData.AddBannedNetwork(bannedNetwork);
                }
                else
                {
                    IPBanningData.AddBannedAddress(bannedNetwork);
                }
                // The inputs are cleared only after a successful add; on a parse failure the
                // method returns early and the typed text stays for correction.
                this.txtIPAddress.Text = string.Empty;
                this.txtIPEnd.Text = string.Empty;
                this.BindData();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("IPBannings", "IDS_Message_AddBanningIPSuccess"), true);
            }
        }

        private void BindData()
        {
            this.rptIPList.DataSource = IPBanningData.Merge();
            this.rptIPList.DataBind();
        }
    }
}
