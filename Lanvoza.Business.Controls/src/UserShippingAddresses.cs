/*
 * Manages the signed-in user's shipping address book through a skinned template.
 * AttachChildControls finds the form fields, address list and buttons in the skin, wires their
 * events and binds the list on first load. ShippingId in ViewState links an Edit or Delete command
 * on one postback to the Save that follows; 0 means the next save creates a new address. Save and
 * a successful delete rebind the list, so it shows the stored addresses.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
    using Lanvoza.SystemServices;
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(true)]
    public class UserShippingAddresses : UserTemplatedWebControl
    {
        private Common_Consignee_Zone dropRegionsSelect;
        private Common_Consignee_Name txtShipTo;
        private Common_Consignee_ConsigneeList dtlstRegionsSelect;
        private Lanvoza.Web.Controls.IButton btnOK;
        private Lanvoza.Web.Controls.IButton btnClear;
        private Common_Consignee_Street txtAddress;
        private Common_Consignee_Postalcode txtZipcode;
        private Common_Consignee_Email txtEmail;
        private Common_Consignee_Tel txtTelPhone;
        private Common_Consignee_Handset txtCellPhone;
        private static int shippingId;

        /// <summary>
        /// Kept in ViewState so the selected address survives postbacks; unset reads as 0.
        /// </summary>
        private int ShippingId
        {
            get
            {
                object id = this.ViewState["ShippingId"];
                return (id != null) ? (int) id : 0;
            }
            set
            {
                this.ViewState["ShippingId"] = value;
            }
        }

        private void BindList()
        {
            IList<ShippingAddressInfo> shippingAddress = new List<ShippingAddressInfo>();
            // The list holds only the current user's addresses; the empty list made above is
            // replaced.
            shippingAddress = UserControlPanel.GetShippingAddress(HiContext.Current.User.UserId);
            this.dtlstRegionsSelect.DataSource = shippingAddress;
            this.dtlstRegionsSelect.DataBind();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            this.txtShipTo.Text = string.Empty;
            // Clearing also resets ShippingId, so the next save creates an address instead of
            // updating one.
            this.dropRegionsSelect.SelectedRegionId = null;
            this.txtAddress.Text = string.Empty;
            this.txtZipcode.Text = string.Empty;
            this.txtEmail.Text = string.Empty;
            this.txtTelPhone.Text = string.Empty;
            this.txtCellPhone.Text = string.Empty;
            this.ShippingId = 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            ShippingAddressInfo shipping = new ShippingAddressInfo();
            shipping.UserId = HiContext.Current.User.UserId;
            shipping.ShipTo = this.txtShipTo.Text;
            // No region selected is stored as region id 0.
            if (!this.dropRegionsSelect.SelectedRegionId.HasValue)
            {
                shipping.RegionId = 0;
            }
            else
            {
                shipping.RegionId = this.dropRegionsSelect.SelectedRegionId.Value;
            }
            shipping.Address = this.txtAddress.Text;
            shipping.Zipcode = this.txtZipcode.Text;
            shipping.EmailAddress = this.txtEmail.Text;
            shipping.CellPhone = this.txtCellPhone.Text;
            shipping.TelPhone = this.txtTelPhone.Text;
            ShippingAddressActionStatus status = ShippingAddressActionStatus.UnknowError;
            if (this.ShippingId == 0)
            {
                SiteSettings masterSettings = HiContext.Current.SiteSettings;
                // The limit is checked against the rows bound to the list right now. For example,
                // with a limit of 5 and five rows, the message is shown and the method returns
                // before creating or rebinding.
                if (this.dtlstRegionsSelect.Items.Count >= masterSettings.ShippingAddressQuantity)
                {
                    this.ShowMessage(string.Format((string) HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Add_Shipping_Many"), masterSettings.ShippingAddressQuantity), false);
                    return;
                }
                status = UserControlPanel.CreateShippingAddress(shipping);
                // Statuses other than these three show no message.
                switch (status)
                {
                    case ShippingAddressActionStatus.DuplicateName:
                        this.ShowMessage((string) HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Add_Shipping_ReName"), false);
                        break;

                    case ShippingAddressActionStatus.UnknowError:
                        this.ShowMessage((string) HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Add_Shipping_Error"), false);
                        break;

                    case ShippingAddressActionStatus.Success:
                        this.ShowMessage((string) HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Add_Shipping_Success"), true);
                        break;
                }
            }
            else if (this.ShippingId > 0)
            {
                shipping.ShippingId = this.ShippingId;
                status = UserControlPanel.UpdateShippingAddress(shipping);
                // Reset before the status is checked, so after any update result the next save
                // creates an address unless Edit is chosen again.
                this.ShippingId = 0;
                switch (status)
                {
                    case ShippingAddressActionStatus.DuplicateName:
                        this.ShowMessage((string) HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Edit_Shipping_ReName"), false);
                        break;

                    case ShippingAddressActionStatus.UnknowError:
                        this.ShowMessage((string) HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Edit_Shipping_Error"), false);
                        break;

                    case ShippingAddressActionStatus.Success:
                        this.ShowMessage((string) HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Edit_Shipping_Success"), true);
                        break;
                }
            }
            this.BindList();
        }

        private void dtlstRegionsSelect_ItemCommand(object source, DataListCommandEventArgs e)
        {
            // Set from the row's data key for every command before the name is checked. After Edit
            // it stays set so Save updates that row; it also stays set for any command other than
            // Delete, and when the Edit lookup returns null.
            this.ShippingId = (int) this.dtlstRegionsSelect.DataKeys[e.Item.ItemIndex];
            if (e.CommandName == "Edit")
            {
                ShippingAddressInfo shipping = UserControlPanel.GetUserShippingAddress(this.ShippingId);
                if (shipping != null)
                {
                    this.txtShipTo.Text = shipping.ShipTo;
                    this.dropRegionsSelect.SelectedRegionId = shipping.RegionId;
                    this.txtAddress.Text = shipping.Address;
                    this.txtZipcode.Text = shipping.Zipcode;
                    this.txtEmail.Text = shipping.EmailAddress;
                    this.txtTelPhone.Text = shipping.TelPhone;
                    this.txtCellPhone.Text = shipping.CellPhone;
                }
            }
            else
            {
                if (e.CommandName == "Delete")
                {
                    if (UserControlPanel.DeleteShippingAddress(this.ShippingId))
                    {
                        this.ShowMessage((string) HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Delete_Shipping_Success"), true);
                        this.BindList();
                    }
                    else
                    {
                        this.ShowMessage((string) HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Delete_Shipping_Error"), false);
                    }
                    // Reset whether the delete succeeded or not; the list is rebound only on
                    // success.
                    this.ShippingId = 0;
                }
            }
        }

        private void dtlstRegionsSelect_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                // Each row's region is looked up by its address id and shown as a path joined with
                // the region selector's separator.
                RegionsInfo region = UserControlPanel.GetRegionByShipping((int) this.dtlstRegionsSelect.DataKeys[e.Item.ItemIndex]);
                Label lblRegion = (Label) e.Item.FindControl("lblRegion");
                lblRegion.Text = RegionPath(region, this.dropRegionsSelect.Separator);
            }
        }

        /// <summary>
        /// An address's own region after its parent regions, joined as the region selector joins them
        /// (also the agent's address book's).
        /// </summary>
        internal static string RegionPath(RegionsInfo region, string separator)
        {
            // Walks upward until a region has no ParentId or a parent lookup returns null, putting
            // each parent in front. For example, District under City under Province with separator
            // " " gives "Province City District". A null region gives an empty string.
            string path = string.Empty;
            if (region != null)
            {
                path = region.RegionName;
                while (region.ParentId.HasValue && (region = Sales.GetRegionsInfo(region.ParentId.Value)) != null)
                {
                    path = region.RegionName + separator + path;
                }
            }
            return path;
        }

        protected override void OnInit(EventArgs e)
        {
            // Without a SkinName, the default user address skin is loaded.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "User/Skin-UserShippingAddresses.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.txtShipTo = (Common_Consignee_Name) this.FindControl("txt_Common_Consignee_Name");
            this.txtAddress = (Common_Consignee_Street) this.FindControl("txt_Common_Consignee_Street");
            this.txtZipcode = (Common_Consignee_Postalcode) this.FindControl("txt_Common_Consignee_Postalcode");
            this.txtEmail = (Common_Consignee_Email) this.FindControl("txt_Common_Consignee_Email");
            this.txtTelPhone = (Common_Consignee_Tel) this.FindControl("txt_Common_Consignee_Tel");
            this.txtCellPhone = (Common_Consignee_Handset) this.FindControl("txt_Common_Consignee_Handset");
            this.btnOK = ButtonManager.Create(this.FindControl("btn_Common_Consignee_SaveButton"));
            this.btnClear = ButtonManager.Create(this.FindControl("btn_Common_Consignee_ClearButton"));
            this.dropRegionsSelect = (Common_Consignee_Zone) this.FindControl("drop_Common_Consignee_Zone");
            this.dtlstRegionsSelect = (Common_Consignee_ConsigneeList) this.FindControl("list_Common_Consignee_ConsigneeList");
            // Handlers are attached on every request, because postback events only reach handlers
            // attached before they fire.
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnClear.Click += new EventHandler(this.btnClear_Click);
            this.dtlstRegionsSelect.ItemCommand += new Common_Consignee_ConsigneeList.CommandEventHandler(this.dtlstRegionsSelect_ItemCommand);
            this.dtlstRegionsSelect.ItemDataBound += new Common_Consignee_ConsigneeList.DataBindEventHandler(this.dtlstRegionsSelect_ItemDataBound);
            PageTitle.AddSiteNameTitle((string) HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_PageTitle"), HiContext.Current.Context);
            // The list is bound only on first load; on postbacks it keeps its own state, and the
            // save and delete handlers rebind after changes.
            if (!base.Page.IsPostBack)
            {
                this.BindList();
            }
        }
    }
}
