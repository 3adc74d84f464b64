/*
 * Lists the current user's shipping addresses and lets the user add, edit and delete them through
 * one form on a skinned templated control. The id of the address being edited lives in shippingId,
 * which is carried between postbacks in view state, and 0 means the next save adds a new address.
 * The list's Edit command fills the form and keeps the id, and Delete removes the address. The
 * Clear button empties the form and resets the id. Each id used to load, delete or update an
 * address is first checked with IsOwnShippingAddress against the current user's addresses.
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
    public class AgentShippingAddresses : AgentTemplatedWebControl
    {
        private Common_Consignee_Name txtShipTo;
        private Common_Consignee_Street txtAddress;
        private Common_Consignee_Postalcode txtZipcode;
        private Common_Consignee_Email txtEmail;
        private Common_Consignee_Tel txtTelPhone;
        private Common_Consignee_Handset txtCellPhone;
        private Common_Consignee_Zone dropRegionsSelect;
        private IButton btnOK;
        private IButton btnClear;
        private Common_Consignee_ConsigneeList dtlstRegionsSelect;
        /// <summary>
        /// Holds the address being edited, and 0 means the form adds a new one. It is kept in the
        /// page's view state, so each user's page holds its own value. Each use is still
        /// checked against the current user's own addresses.
        /// </summary>
        private int shippingId;

        protected override void LoadViewState(object savedState)
        {
            // The base state is loaded first, because ViewState only holds the saved values after
            // that call. When no value was saved, shippingId keeps its current value, which starts
            // at 0.
            base.LoadViewState(savedState);
            object savedId = this.ViewState["ShippingId"];
            if (savedId != null)
            {
                shippingId = (int)savedId;
            }
        }

        protected override object SaveViewState()
        {
            // The id is written into ViewState before base.SaveViewState runs, so it is part of
            // the state that call returns.
            this.ViewState["ShippingId"] = shippingId;
            return base.SaveViewState();
        }

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                // A SkinName given on the control replaces the default shipping address skin. It
                // has to be set before base.OnInit runs.
                this.ExternalSkinFileName = "User/Skin-UserShippingAddresses.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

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
            // Button and list handlers are attached on every request, so the events of a postback
            // are raised.
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnClear.Click += new EventHandler(this.btnClear_Click);
            this.dtlstRegionsSelect.ItemCommand += new Common_Consignee_ConsigneeList.CommandEventHandler(this.dtlstRegionsSelect_ItemCommand);
            this.dtlstRegionsSelect.ItemDataBound += new Common_Consignee_ConsigneeList.DataBindEventHandler(this.dtlstRegionsSelect_ItemDataBound);
            PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_PageTitle"), HiContext.Current.Context);
            // The list is bound here only on first load. Later binds happen after a save or a
            // successful delete.
            if (!base.Page.IsPostBack)
            {
                this.BindList();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            ShippingAddressInfo info = new ShippingAddressInfo();
            // The user id for the new record always comes from the context, never from the form.
            info.UserId = HiContext.Current.User.UserId;
            info.ShipTo = this.txtShipTo.Text;
            int? nullable = this.dropRegionsSelect.SelectedRegionId;
            // When no region is picked, 0 is stored.
            if (!nullable.HasValue)
            {
                info.RegionId = 0;
            }
            else
            {
                info.RegionId = this.dropRegionsSelect.SelectedRegionId.Value;
            }
            info.Address = this.txtAddress.Text;
            info.Zipcode = this.txtZipcode.Text;
            info.EmailAddress = this.txtEmail.Text;
            info.CellPhone = this.txtCellPhone.Text;
            info.TelPhone = this.txtTelPhone.Text;
            // UnknownError is only the starting value. It is replaced by the create or update
            // result on each path that reads it.
            ShippingAddressActionStatus success = ShippingAddressActionStatus.UnknownError;
            // The id is copied and then checked. An id that is not among the current user's
            // addresses makes this save add a new address instead of updating.
            int currentShippingId = shippingId;
            if ((currentShippingId > 0) && !IsOwnShippingAddress(currentShippingId))
            {
                currentShippingId = 0;
            }
            // When adding, the limit counts the items the list currently holds. With
            // ShippingAddressQuantity at 5 and five addresses listed, the save is refused and the
            // message shows the quantity. The method then returns before BindList.
            if (currentShippingId == 0)
            {
                SiteSettings siteSettings = HiContext.Current.SiteSettings;
                if (this.dtlstRegionsSelect.Items.Count >= siteSettings.ShippingAddressQuantity)
                {
                    this.ShowMessage(string.Format((string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Add_Shipping_Many"), siteSettings.ShippingAddressQuantity), false);
                    return;
                }
                success = UserControlPanel.CreateShippingAddress(info);
                // Statuses other than these three show no message, but the list is still rebound.
                switch (success)
                {
                    case ShippingAddressActionStatus.DuplicateName:
                        this.ShowMessage((string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Add_Shipping_ReName"), false);
                        break;

                    case ShippingAddressActionStatus.UnknownError:
                        this.ShowMessage((string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Add_Shipping_Error"), false);
                        break;

                    case ShippingAddressActionStatus.Success:
                        this.ShowMessage((string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Add_Shipping_Success"), true);
                        break;
                }
            }
            else if (currentShippingId > 0)
            {
                // The checked id is stored on the record. shippingId goes back to 0 whatever the
                // result, so the following save adds a new address unless Edit is chosen again.
                info.ShippingId = currentShippingId;
                success = UserControlPanel.UpdateShippingAddress(info);
                shippingId = 0;
                switch (success)
                {
                    case ShippingAddressActionStatus.DuplicateName:
                        this.ShowMessage((string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Edit_Shipping_ReName"), false);
                        break;

                    case ShippingAddressActionStatus.UnknownError:
                        this.ShowMessage((string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Edit_Shipping_Error"), false);
                        break;

                    case ShippingAddressActionStatus.Success:
                        this.ShowMessage((string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Edit_Shipping_Success"), true);
                        break;
                }
            }
            this.BindList();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // Empties every form field. Resetting shippingId at the end makes the next save add a
            // new address instead of changing the one last edited.
            this.txtShipTo.Text = string.Empty;
            this.dropRegionsSelect.SelectedRegionId = null;
            this.txtAddress.Text = string.Empty;
            this.txtZipcode.Text = string.Empty;
            this.txtEmail.Text = string.Empty;
            this.txtTelPhone.Text = string.Empty;
            this.txtCellPhone.Text = string.Empty;
            shippingId = 0;
        }

        private void dtlstRegionsSelect_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            // Only data rows are handled, not headers, footers or separators.
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                // The row's data key is passed to GetRegionByShipping; the command handler uses
                // the same key as a shipping id. The region's path is joined with the region
                // picker's separator and shown in the row's lblRegion label.
                int regionId = (int)this.dtlstRegionsSelect.DataKeys[e.Item.ItemIndex];
                RegionsInfo region = UserControlPanel.GetRegionByShipping(regionId);
                Label label = (Label)e.Item.FindControl("lblRegion");
                label.Text = UserShippingAddresses.RegionPath(region, this.dropRegionsSelect.Separator);
            }
        }

        private void dtlstRegionsSelect_ItemCommand(object source, DataListCommandEventArgs e)
        {
            // The clicked row's key becomes the current id. A key not among the user's addresses
            // is dropped, and the command is ignored.
            shippingId = (int)this.dtlstRegionsSelect.DataKeys[e.Item.ItemIndex];
            if (!IsOwnShippingAddress(shippingId))
            {
                shippingId = 0;
                return;
            }
            // Edit fills the form and leaves shippingId set, so the next save updates this
            // address. If the address no longer loads, the form stays as it was.
            if (e.CommandName == "Edit")
            {
                ShippingAddressInfo userShippingAddress = UserControlPanel.GetUserShippingAddress(shippingId);
                if (userShippingAddress != null)
                {
                    this.txtShipTo.Text = userShippingAddress.ShipTo;
                    this.dropRegionsSelect.SelectedRegionId = new int?(userShippingAddress.RegionId);
                    this.txtAddress.Text = userShippingAddress.Address;
                    this.txtZipcode.Text = userShippingAddress.Zipcode;
                    this.txtEmail.Text = userShippingAddress.EmailAddress;
                    this.txtTelPhone.Text = userShippingAddress.TelPhone;
                    this.txtCellPhone.Text = userShippingAddress.CellPhone;
                }
            }
            else if ((e.CommandName == "Delete"))
            {
                // The list is rebound only when the delete succeeds. The id is reset to 0 in both
                // cases.
                if (UserControlPanel.DeleteShippingAddress(shippingId))
                {
                    this.ShowMessage((string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Delete_Shipping_Success"), true);
                    this.BindList();
                }
                else
                {
                    this.ShowMessage((string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Delete_Shipping_Error"), false);
                }
                shippingId = 0;
            }
        }

        /// <summary>
        /// Fetches the current user's full address list on each call and scans it for the id. A
        /// null list or no match gives false, and the callers then fall back to 0.
        /// </summary>
        private static bool IsOwnShippingAddress(int id)
        {
            IList<ShippingAddressInfo> addresses = UserControlPanel.GetShippingAddress(HiContext.Current.User.UserId);
            if (addresses != null)
            {
                foreach (ShippingAddressInfo address in addresses)
                {
                    if (address.ShippingId == id)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void BindList()
        {
            // Reloads the current user's addresses and binds them. This keeps the list's item
            // count, which limits adding, in step with the stored addresses.
            IList<ShippingAddressInfo> shippingAddress = new List<ShippingAddressInfo>();
            shippingAddress = UserControlPanel.GetShippingAddress(HiContext.Current.User.UserId);
            this.dtlstRegionsSelect.DataSource = shippingAddress;
            this.dtlstRegionsSelect.DataBind();
        }
    }
}
