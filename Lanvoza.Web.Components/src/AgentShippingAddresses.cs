/*
 * Lets a signed-in agent keep a list of shipping addresses. The skin's consignee fields act as an
 * editor: the save button adds or updates an address through Accounts, and the list's item
 * commands load an address into the editor or delete it. The id of the address being edited is
 * held in shippingId, which travels in view state between postbacks; zero means the next save adds
 * a new address. Every save that reaches Accounts, and every successful delete, rebinds the list
 * from Accounts so it shows the current user's stored addresses.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lanvoza.Customers.Components;
using Lanvoza.Web.Controls;
using Lanvoza.Web.Tags;
using IButton = Lanvoza.Web.Controls.IButton;
using System.Web.UI;
using ASPNET.WebControls;
namespace Lanvoza.Web.Components
{
    [ParseChildren(true)]
    public class AgentShippingAddresses : AgentTemplatedWebControl
    {

        /// <summary>
        /// Id of the address loaded for editing, or 0 when none is loaded, in which case btnOK adds
        /// a new one. The list's item commands set it, and an update, a delete or a clear resets it
        /// to 0.
        /// </summary>
        private int shippingId;

        /// <summary>
        /// Reads the id back after the base state has loaded, so a postback that follows an Edit
        /// command still knows which address to update. On a first request the key is absent and
        /// the field stays 0.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            object savedId = this.ViewState["ShippingId"];
            if (savedId != null)
            {
                shippingId = (int)savedId;
            }
        }

        /// <summary>
        /// The field is written into ViewState before the base call serializes it. Writing it
        /// afterwards would leave the value out of the saved state.
        /// </summary>
        protected override object SaveViewState()
        {
            this.ViewState["ShippingId"] = shippingId;
            return base.SaveViewState();
        }

        /// <summary>
        /// The default skin is used only when the page set none, so a SkinName given on the control
        /// wins. base.OnInit must come after this so that it loads the chosen skin.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                base.SkinName = "Agent/Skin-AgentShippingAddresses.html";
            }	
            base.OnInit(e);
        }	
        Common_Consignee_Name txtShipTo;
        Common_Consignee_Street txtAddress;
        Common_Consignee_Postalcode txtZipcode;
        Common_Consignee_Email txtEmail;
        Common_Consignee_Tel txtTelPhone;
        Common_Consignee_Handset txtCellPhone;
        Common_Consignee_Zone dropRegionsSelect;
        IButton btnOK;
        IButton btnClear;
        Common_Consignee_ConsigneeList dtlstRegionsSelect;
        /// <summary>
        /// Each FindControl result is cast and then used without a null check. The skin must
        /// therefore contain every one of these ids, or the event wiring below throws.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.txtShipTo = (Common_Consignee_Name)this.FindControl("txt_Common_Consignee_Name");
            this.txtAddress = (Common_Consignee_Street)this.FindControl("txt_Common_Consignee_Street");
            this.txtZipcode = (Common_Consignee_Postalcode)this.FindControl("txt_Common_Consignee_Postalcode");
            this.txtEmail = (Common_Consignee_Email)this.FindControl("txt_Common_Consignee_Email");
            this.txtTelPhone = (Common_Consignee_Tel)this.FindControl("txt_Common_Consignee_Tel");
            this.txtCellPhone = (Common_Consignee_Handset)this.FindControl("txt_Common_Consignee_Handset");
            this.btnOK = ButtonManager.Create(this.FindControl("btn_Common_Consignee_SaveButton"));
            this.btnClear = ButtonManager.Create(this.FindControl("btn_Common_Consignee_ClearButton"));
            this.dropRegionsSelect = (Common_Consignee_Zone)this.FindControl("drop_Common_Consignee_Zone");
            this.dtlstRegionsSelect = (Common_Consignee_ConsigneeList)this.FindControl("list_Common_Consignee_ConsigneeList"); 

            this.btnOK.Click += new EventHandler(btnOK_Click);
            this.btnClear.Click += new EventHandler(btnClear_Click);
            this.dtlstRegionsSelect.ItemCommand+=new Common_Consignee_ConsigneeList.CommandEventHandler(dtlstRegionsSelect_ItemCommand);

            PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_PageTitle"), Lanvoza.SystemServices.HiContext.Current.Context);

            // Only the first request binds the region drop-down and the list. Later postbacks rely
            // on the list keeping its items, because the address limit and the DataKeys lookup
            // both read them.
            if (!Page.IsPostBack)
            {
                dropRegionsSelect.DataBind();
                BindList();
            }
        }
        /// <summary>
        /// Builds an address for the current user from the form. ShipTo and Address are
        /// HTML-encoded here and decoded again when an Edit loads them; the other fields are stored
        /// exactly as typed.
        /// </summary>
        void btnOK_Click(object sender, EventArgs e)
        {
            ShippingAddressInfo address = new ShippingAddressInfo();
            address.UserId = Lanvoza.SystemServices.HiContext.Current.User.UserId;
            address.ShipTo = Lanvoza.SystemServices.Globals.HtmlEncode(txtShipTo.Text);
            if (this.dropRegionsSelect.SelectedValue.HasValue)
            {
                address.RegionId = this.dropRegionsSelect.SelectedValue.Value;
            }
            else
            {
                // When no region is chosen, the address is stored with region 0.
                address.RegionId = 0;
            }
            address.Address = Lanvoza.SystemServices.Globals.HtmlEncode(txtAddress.Text);
            address.Zipcode = txtZipcode.Text;
            address.EmailAddress = txtEmail.Text;
            address.CellPhone = txtCellPhone.Text;
            address.TelPhone = txtTelPhone.Text;

            if (shippingId == 0)
            {
                Lanvoza.SystemServices.SiteSettings masterSettings = Lanvoza.SystemServices.HiContext.Current.SiteSettings;
                // Adding is refused once the bound list already shows as many rows as
                // SiteSettings.ShippingAddressQuantity allows. With a limit of 5 and 5 rows, the
                // message is formatted with 5 and nothing is saved. The count comes from the bound
                // list, not from a fresh query.
                if (dtlstRegionsSelect.Items.Count >= masterSettings.ShippingAddressQuantity)
                {
                    this.ShowMessage(string.Format((string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Add_Shipping_Many"), masterSettings.ShippingAddressQuantity), false);
                    return;
                }

                if (Accounts.CreateShippingAddress(address))
                {
                    this.ShowMessage((string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Add_Shipping_Success"), true);
                }
                else
                {
                    // A false result from CreateShippingAddress shows the IDS_Add_Shipping_ReName
                    // message.
                    this.ShowMessage((string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Add_Shipping_ReName"), false);
                }
            }
            else if (shippingId > 0)
            {
                // The update finds the stored address by the id carried over from the Edit
                // command.
                address.ShippingId = shippingId;
                if (Accounts.UpdateShippingAddress(address))
                {
                    this.ShowMessage((string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Edit_Shipping_Success"), true);
                }
                else
                {
                    this.ShowMessage((string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Edit_Shipping_ReName"), false);
                }
                // The id is reset whether or not the update succeeded, so the next save adds a new
                // address.
                shippingId = 0;
            }
            // Rebinds after every path except the limit refusal, which returns early. A negative
            // shippingId takes neither branch, so nothing is saved and only the rebind runs.
            BindList();
        }
        /// <summary>
        /// Empties the editor and drops the edit id, so the next save is an add.
        /// </summary>
        void btnClear_Click(object sender, EventArgs e)
        {
            txtShipTo.Text = string.Empty;
            dropRegionsSelect.SelectedValue = null;
            txtAddress.Text = string.Empty;
            txtZipcode.Text = string.Empty;
            txtEmail.Text = string.Empty;
            txtTelPhone.Text = string.Empty;
            txtCellPhone.Text = string.Empty;
            shippingId = 0;
        }
        void dtlstRegionsSelect_ItemCommand(object source, DataListCommandEventArgs e)
        {
            // The id is read from DataKeys for any command, before the command name is checked. A
            // command other than Edit or Delete leaves it set, so the next save updates that
            // address.
            shippingId = Convert.ToInt32(this.dtlstRegionsSelect.DataKeys[e.Item.ItemIndex]);
            if (e.CommandName == "Edit")
            {
                // After an Edit, shippingId stays set. If no address is found, the form keeps its
                // current text while the id remains set.
                ShippingAddressInfo shippingInfo = Accounts.GetUserShippingAddress(shippingId);
                if (shippingInfo != null)
                {
                    txtShipTo.Text = Lanvoza.SystemServices.Globals.HtmlDecode(shippingInfo.ShipTo);
                    dropRegionsSelect.SelectedValue = shippingInfo.RegionId;
                    txtAddress.Text = Lanvoza.SystemServices.Globals.HtmlDecode(shippingInfo.Address);
                    txtZipcode.Text = shippingInfo.Zipcode;
                    txtEmail.Text = shippingInfo.EmailAddress;
                    txtTelPhone.Text = shippingInfo.TelPhone;
                    txtCellPhone.Text = shippingInfo.CellPhone;
                }
            }
            else if (e.CommandName == "Delete")
            {
                // The list is rebound only when the delete succeeds; the id is cleared in both
                // cases.
                if (Accounts.DeleteShippingAddress(shippingId))
                {
                    this.ShowMessage((string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Delete_Shipping_Success"), true);
                    BindList();
                }
                else
                {
                    this.ShowMessage((string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Delete_Shipping_Error"), false);
                }
                shippingId = 0;
            }
        }
        /// <summary>
        /// Lists the current user's addresses. Both the display and the add limit in btnOK_Click
        /// read this binding.
        /// </summary>
        private void BindList()
        {
            IList<ShippingAddressInfo> shippingCollection = new List<ShippingAddressInfo>();
            shippingCollection = Accounts.GetShippingAddress(Lanvoza.SystemServices.HiContext.Current.User.UserId);

            dtlstRegionsSelect.DataSource = shippingCollection;
            dtlstRegionsSelect.DataBind();
        }
    }
}
