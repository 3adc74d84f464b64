/*
 * Edits a single shipping mode: its weights and prices, display order, description, express
 * company, the payment modes it allows, and groups of regions that each have their own prices. The
 * region groups live in a list stored in ViewState, so they survive postbacks; btnAdd appends to
 * this list, the grid's delete removes from it, and BindRegion redisplays it. The owner supplies
 * an existing mode through the ShippingMode setter before the controls attach, and on the first
 * request BindControl copies it into the form. Reading ShippingMode builds a new ShippingModeInfo
 * from the current control values, including prices typed into the grid rows.
 */
using Lanvoza.Plugins;
using Lanvoza.SalesManagement.Components;
using Lanvoza.SystemServices;
using Lanvoza.TransferManager;
using Lanvoza.Web.Controls;
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using kindeditor.Net;

namespace Lanvoza.Web.Management
{
    [ParseChildren(true)]
    public class ShippingModesView : AdminTemplatedWebControl
	{
        /// <summary>
        /// Holds only what the setter receives; it is read on the first request to fill the form,
        /// and the getter never returns it.
        /// </summary>
        private ShippingModeInfo modeItem;

        private TextBox txtModeName;
        private TextBox txtWeight;
        private TextBox txtAddWeight;
        private TextBox txtPrice;
        private TextBox txtAddPrice;
        private HtmlInputText txtRegion;
        private TextBox txtRegionPrice;
        private TextBox txtAddRegionPrice;
        private TextBox txtDisplaySequence;
        private CheckBoxList chkPayment;
        private ExpressDropDownList dropExpressComputer;
        /// <summary>
        /// Holds the comma-separated region ids for a new group; txtRegion holds the matching
        /// names.
        /// </summary>
        private TextBox txtRegion_Id;
        private IButton btnAdd;
        private IButton btnSelect;
        private IButton btnHide;
        private IButton btnCreate;
        private KindeditorControl fck;
        private GridView grdRegion;
        /// <summary>
        /// 获取编辑中的地区列表
        /// </summary>
        private IList<Region> RegionList
        {
            // Creates the list lazily and returns the same object that is stored in ViewState, so
            // Add, RemoveAt and Clear on it are saved with the page. This is why Region must be
            // serializable.
            get
            {

                if (this.ViewState["Region"] == null)
                {
                    this.ViewState["Region"] = new List<Region>();
                }
                return (IList<Region>)this.ViewState["Region"];
            }
        }
        protected override void AttachChildControls()
        {
            txtModeName = (TextBox)FindControl("txtModeName");
            txtWeight = (TextBox)FindControl("txtWeight");
            txtAddWeight = (TextBox)FindControl("txtAddWeight");
            txtPrice = (TextBox)FindControl("txtPrice");
            txtAddPrice = (TextBox)FindControl("txtAddPrice");
            txtRegion = (HtmlInputText)FindControl("txtRegion");
            txtRegionPrice = (TextBox)FindControl("txtRegionPrice");
            txtAddRegionPrice = (TextBox)FindControl("txtAddRegionPrice");
            txtDisplaySequence = (TextBox)FindControl("txtDisplaySequence");
            chkPayment = (CheckBoxList)FindControl("chkPayment");
            txtRegion_Id = (TextBox)FindControl("txtRegion_Id");
            btnAdd = ButtonManager.Create(FindControl("btnAdd"));
            btnSelect = ButtonManager.Create(FindControl("btnSelect"));
            btnHide = ButtonManager.Create(FindControl("btnHide"));
            btnCreate = ButtonManager.Create(FindControl("btnCreate"));
            fck = (KindeditorControl)FindControl("fck");
            grdRegion = (GridView)FindControl("grdRegion");
            dropExpressComputer = (ExpressDropDownList)FindControl("dropExpressComputer");

            btnAdd.Click += new EventHandler(btnAdd_Click);
            grdRegion.RowDeleting += new GridViewDeleteEventHandler(grdRegion_RowDeleting);

            // The payment and express lists are bound before BindControl, so it has items to
            // select. With no mode supplied, every payment mode starts ticked.
            if (!Page.IsPostBack)
            {
                this.BindPayment();
                this.BindEpressComputer();
                if (this.modeItem != null)
                {
                    this.BindControl();
                }
                else
                {
                    for (int i = 0; i < chkPayment.Items.Count; i++)
                    {
                        chkPayment.Items[i].Selected = true;
                    }
                }
                // Runs after BindControl, which refills RegionList from the supplied mode.
                this.BindRegion();
            }
        }

        /// <summary>
        /// 删除地区
        /// </summary>
        private void grdRegion_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // e.RowIndex matches the list position because BindRegion binds the list itself, in
            // order.
            this.RegionList.RemoveAt(e.RowIndex);
            this.BindRegion();
        }

        /// <summary>
        /// 添加地区
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Builds a group from the input boxes, with prices that are not numbers becoming 0. It
            // then clears the boxes for the next entry.
            Region Region = new Region();
            Region.RegionsId = txtRegion_Id.Text;
            Region.Regions = txtRegion.Value;
            Region.RegionPrice = Globals.SafeDecimal(this.txtRegionPrice.Text.Trim(), 0);
            Region.RegionAddPrice = Globals.SafeDecimal(this.txtAddRegionPrice.Text.Trim(), 0);
            this.RegionList.Add(Region);
            this.BindRegion();
            txtRegion_Id.Text = string.Empty;
            txtRegion.Value = string.Empty;
            txtRegionPrice.Text = string.Empty;
            txtAddRegionPrice.Text = string.Empty;
        }
        /// <summary>
        /// 绑定添加地区
        /// </summary>
        private void BindRegion()
        {
            grdRegion.DataSource = RegionList;
            grdRegion.DataBind();
        }

        /// <summary>
        /// 绑定支付方式
        /// </summary>
        private void BindPayment()
        {
            // The ModeId values are parsed back into payment ids by the ShippingMode getter and
            // compared as strings in BindControl.
            chkPayment.DataSource = Sales.GetPaymentModes(null);
            chkPayment.DataTextField = "Name";
            chkPayment.DataValueField = "ModeId";
            chkPayment.DataBind();
        }

        /// <summary>
        /// 绑定快递公司
        /// </summary>
        private void BindEpressComputer()
        {
            dropExpressComputer.DataBind();
        }

        /// <summary>
        /// 获取配送方式
        /// </summary>
        public ShippingModeInfo ShippingMode
        {

            // Every read builds a new object from the controls. Blank weights and prices become 0,
            // and a blank display sequence becomes 1.
            get
            {
                ShippingModeInfo ModeInfo = new ShippingModeInfo();
                ModeInfo.Name = Globals.HtmlEncode(this.txtModeName.Text.Trim());
                ModeInfo.Weight = Globals.SafeInt(this.txtWeight.Text.Trim(), 0);
                ModeInfo.AddWeight = Globals.SafeInt(this.txtAddWeight.Text.Trim(), 0);
                ModeInfo.Price = Globals.SafeDecimal(this.txtPrice.Text.Trim(), 0);
                ModeInfo.AddPrice = Globals.SafeDecimal(this.txtAddPrice.Text.Trim(), 0);
                ModeInfo.DisplaySequence = Globals.SafeInt(this.txtDisplaySequence.Text.Trim(), 1);

                // Strips all line breaks from the editor's HTML, so "a\r\nb" becomes "ab".
                ModeInfo.Description = this.fck.Text.Replace("\r\n", "").Replace("\r", "").Replace("\n", "");

                // Group prices are read from the text boxes in each grid row, so edits made inside
                // the grid are picked up. The ids come from the row's comma-separated id box. For
                // example, "3, 7" gives region ids 3 and 7. An empty id, as in "" or "3,", is
                // skipped; one that is not a number makes Convert.ToInt32 throw.
                foreach (GridViewRow row in grdRegion.Rows)
                {
                    ShippingModeGroupInfo model = new ShippingModeGroupInfo();
                    model.Price = Globals.SafeDecimal(((TextBox)row.FindControl("txtModeRegionPrice")).Text, 0);
                    model.AddPrice = Globals.SafeDecimal(((TextBox)row.FindControl("txtModeRegionAddPrice")).Text, 0);
                    TextBox regionid = (TextBox)grdRegion.Rows[row.RowIndex].FindControl("txtRegionvalue_Id");
                    string[] idarr = regionid.Text.Split(',');
                    foreach (string ids in idarr)
                    {
                        if (ids.Trim().Length == 0)
                            continue;
                        ShippingRegionInfo shipmodel = new ShippingRegionInfo();
                        shipmodel.RegionId = Convert.ToInt32(ids.Trim());
                        model.ModeRegions.Add(shipmodel);
                    }
                    ModeInfo.ModeGroup.Add(model);
                }




                // The company is stored by both display text and value; BindControl later matches
                // on the text.
                ModeInfo.ExpressCompanyName = dropExpressComputer.SelectedItem.Text;
                ModeInfo.ExpressCompanyAbb = dropExpressComputer.SelectedValue;
                // Each ticked box adds one payment link, and a value that is not a number becomes
                // id 0.
                for (int i = 0; i < chkPayment.Items.Count; i++)
                {
                    if (chkPayment.Items[i].Selected == true)
                    {
                        ShippingPaymentInfo payModel = new ShippingPaymentInfo();
                        payModel.PaymentModeId = Globals.SafeInt(chkPayment.Items[i].Value, 0);
                        ModeInfo.ShippingPayments.Add(payModel);
                    }
                }
                return ModeInfo;
            }
            set
            {
                // Only stores the value; it takes effect when AttachChildControls runs on a first
                // request.
                this.modeItem = value;
            }
        }

        /// <summary>
        /// 清除控件值
        /// </summary>
        public void ClearControlValue()
        {
            // Leaves the display sequence, payment boxes, express selection and region list as
            // they are.
            this.txtAddPrice.Text = string.Empty;
            this.txtAddRegionPrice.Text = string.Empty;
            this.txtAddWeight.Text = string.Empty;
            this.txtModeName.Text = string.Empty;
            this.txtPrice.Text = string.Empty;
            this.txtRegion.Value = string.Empty;
            this.txtRegion_Id.Text = string.Empty;
            this.txtRegionPrice.Text = string.Empty;
            this.txtWeight.Text = string.Empty;
            this.fck.Text = string.Empty;
        }

        /// <summary>
        /// 绑定控件
        /// </summary>
        private void BindControl()
        {
            // The getter HTML-encodes the name, so it is decoded here for editing.
            this.txtModeName.Text = Globals.HtmlDecode(this.modeItem.Name);
            this.txtWeight.Text = modeItem.Weight.ToString();
            this.txtAddWeight.Text = this.modeItem.AddWeight.ToString();
            if (this.modeItem.AddPrice.HasValue)
            {
                // A mode with no AddPrice leaves the box as it was; otherwise it shows two
                // decimals, so 5 becomes "5.00".
                this.txtAddPrice.Text = this.modeItem.AddPrice.Value.ToString("F2");
            }
            this.txtPrice.Text = this.modeItem.Price.ToString().Contains("F2") == true ? this.modeItem.Price.ToString() : this.modeItem.Price.ToString("F2");
            txtDisplaySequence.Text = this.modeItem.DisplaySequence.ToString();
            fck.Text = this.modeItem.Description;
            // Selects the item whose text equals the stored company name; if none matches, the
            // list keeps its default selection.
            foreach (System.Web.UI.WebControls.ListItem li in dropExpressComputer.Items)
            {
                if (modeItem.ExpressCompanyName == li.Text)
                {
                    li.Selected = true;
                }
            }
            // Emptied first so that binding again does not duplicate groups already held in
            // ViewState.
            RegionList.Clear();
            if (this.modeItem.ModeGroup != null && this.modeItem.ModeGroup.Count > 0)
            {
                foreach (ShippingModeGroupInfo model in modeItem.ModeGroup)
                {
                    Region region = new Region();
                    // Formatting with F2 and parsing back rounds the price to two places, for
                    // example 3.456 to "3.46" to 3.46.
                    region.RegionPrice = Globals.SafeDecimal(model.Price.ToString("F2"), 0);
                    region.RegionAddPrice = Globals.SafeDecimal(model.AddPrice.ToString("F2"), 0);
                    StringBuilder regionids = new StringBuilder();
                    StringBuilder regiontext = new StringBuilder();
                    foreach (ShippingRegionInfo shippmodel in model.ModeRegions)
                    {
                        // Ids 3 and 7 build "3,7,", and the trailing comma is cut to give "3,7",
                        // the format the getter splits. Names are joined the same way.
                        regionids.Append(shippmodel.RegionId + ",");
                        regiontext.Append(shippmodel.RegionNmae + ",");
                    }
                    // A group with no regions leaves RegionsId and Regions unset.
                    if (!string.IsNullOrEmpty(regionids.ToString()))
                    {
                        region.RegionsId = regionids.ToString().Substring(0, regionids.ToString().Length - 1);
                    }
                    if (!string.IsNullOrEmpty(regiontext.ToString()))
                    {
                        region.Regions = regiontext.ToString().Substring(0, regiontext.ToString().Length - 1);
                    }
                    RegionList.Add(region);
                }
            }

            // Ticks each box whose value equals a stored PaymentModeId; the others keep the
            // unticked state left by DataBind.
            foreach (ShippingPaymentInfo payModel in this.modeItem.ShippingPayments)
            {
                for (int i = 0; i < chkPayment.Items.Count; i++)
                {
                    if (chkPayment.Items[i].Value == payModel.PaymentModeId.ToString())
                    {
                        chkPayment.Items[i].Selected = true;
                    }
                }
            }
        }
    }
}

/// <summary>
/// Marked serializable because lists of it are stored in ViewState by ShippingModesView.RegionList.
/// </summary>
[Serializable]
public class Region
{
    /// <summary>
    /// Comma-separated region ids, as in "3,7"; regions holds the names in the same order.
    /// </summary>
    private string regionsId;
    private string regions;
    private decimal regionPrice;
    private decimal regionAddPrice;

    public string Regions
    {
        get { return regions; }
        set { regions = value; }
    }
    public string RegionsId
    {
        get { return regionsId; }
        set { regionsId = value; }
    }
    public decimal RegionPrice
    {
        get { return regionPrice; }
        set { regionPrice = value; }
    }
    public decimal RegionAddPrice
    {
        get { return regionAddPrice; }
        set { regionAddPrice = value; }
    }
}
