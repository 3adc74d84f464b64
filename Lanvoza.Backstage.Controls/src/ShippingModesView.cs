/*
 * Form control for entering one shipping mode: base weight and price fields, a rich-text
 * description, and a grid of region groups, each with its own price and add price. The groups are
 * held as a list of Region in ViewState. btnAdd appends a group built from the region input
 * fields, and a row delete removes one; both rebind the grid. A caller that assigns ShippingMode
 * before the first request's AttachChildControls gets the form prefilled. Reading ShippingMode
 * builds a fresh ShippingModeInfo from the current text boxes and grid rows.
 */
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using FredCK.FCKeditorV2;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using System.Collections.Generic;
using System.Collections;
using System.Web.UI.HtmlControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    public class ShippingModesView : AdminTemplatedWebControl
    {
        /// <summary>
        /// Filled only by the ShippingMode setter and read only by BindControl, which runs on the
        /// first request when this field is not null.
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
        private TextBox txtRegion_Id;
        private IButton btnAdd;
        private IButton btnSelect;
        private IButton btnHide;

        private IButton btnCreate;
        private FCKeditor fck;
        private GridView grdRegion;

        /// <summary>
        /// Creates the list on first access and stores it in ViewState, so it survives postbacks.
        /// The same list object is returned each time, so Add, RemoveAt and Clear on it change the
        /// stored list directly.
        /// </summary>
        private IList<Region> RegionList
        {
            get
            {
                if (ViewState["Region"] == null)
                {
                    ViewState["Region"] = new List<Region>();
                }
                return (IList<Region>)ViewState["Region"];
            }
        }

        /// <summary>
        /// The skin path is set before base.OnInit, so the base class sees the chosen path; a
        /// SkinName given by the caller overrides the default.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
                this.ExternalSkinFileName = "Admin/Logistics/Skin-ShippingModesView.ascx";
            else
                this.ExternalSkinFileName = this.SkinName;

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            txtModeName = (TextBox)this.FindControl("txtModeName");
            txtWeight = (TextBox)this.FindControl("txtWeight");
            txtAddWeight = (TextBox)this.FindControl("txtAddWeight");
            txtPrice = (TextBox)this.FindControl("txtPrice");
            txtAddPrice = (TextBox)this.FindControl("txtAddPrice");

            txtRegion = (HtmlInputText)this.FindControl("txtRegion");
            txtRegionPrice = (TextBox)this.FindControl("txtRegionPrice");
            txtAddRegionPrice = (TextBox)this.FindControl("txtAddRegionPrice");

            txtDisplaySequence = (TextBox)this.FindControl("txtDisplaySequence");
            txtRegion_Id = (TextBox)this.FindControl("txtRegion_Id");
            btnAdd = ButtonManager.Create(FindControl("btnAdd"));
            btnSelect = ButtonManager.Create(FindControl("btnSelect"));
            btnHide = ButtonManager.Create(FindControl("btnHide"));
            btnCreate = ButtonManager.Create(FindControl("btnCreate"));
            fck = (FCKeditor)this.FindControl("fck");

            grdRegion = (GridView)this.FindControl("grdRegion");

            this.btnAdd.Click += new EventHandler(btnAdd_Click);
            this.grdRegion.RowDeleting += new GridViewDeleteEventHandler(this.grdRegion_RowDeleting);

            // BindControl refills RegionList before BindRegion runs, so a prefilled mode shows its
            // groups on first display. Without a prefilled mode the grid binds whatever the list
            // holds, which is empty on a new page.
            if (!this.Page.IsPostBack)
            {
                if (modeItem != null)
                {
                    BindControl();
                }
                this.BindRegion();
            }
        }

        /// <summary>
        /// Grid rows are bound from RegionList in list order, so the row index is also the list
        /// position of the group to remove.
        /// </summary>
        private void grdRegion_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {

            RegionList.RemoveAt(e.RowIndex);
            this.BindRegion();
        }

        /// <summary>
        /// Prices that are not valid decimals become 0; for example, "12.5x" gives 0. After the
        /// group is added and shown, the four region inputs are cleared for the next entry.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            Region region = new Region();
            region.RegionsId = txtRegion_Id.Text;
            region.Regions = txtRegion.Value;
            region.RegionPrice = Globals.SafeDecimal(txtRegionPrice.Text.Trim(), 0);
            region.RegionAddPrice = Globals.SafeDecimal(txtAddRegionPrice.Text.Trim(), 0);

            this.RegionList.Add(region);
            this.BindRegion();

            this.txtRegion_Id.Text = string.Empty;
            this.txtRegion.Value = string.Empty;
            this.txtRegionPrice.Text = string.Empty;
            this.txtAddRegionPrice.Text = string.Empty;
        }

        private void BindRegion()
        {
            this.grdRegion.DataSource = RegionList;
            this.grdRegion.DataBind();
        }

        /// <summary>
        /// Each read builds a new object from the controls. Weights parse as int and default to 0,
        /// prices parse as decimal and default to 0, and the display sequence defaults to 1. Group
        /// prices are read from the text boxes inside each grid row, not from RegionList, so values
        /// edited in the grid are the ones returned.
        /// </summary>
        public ShippingModeInfo ShippingMode
        {
            get
            {
                ShippingModeInfo item = new ShippingModeInfo();

                item.Name = Globals.HtmlEncode(txtModeName.Text.Trim());
                item.Weight = Globals.SafeInt(txtWeight.Text.Trim(), 0);
                item.AddWeight = Globals.SafeInt(txtAddWeight.Text.Trim(), 0);
                item.Price = Globals.SafeDecimal(txtPrice.Text.Trim(), 0);
                item.AddPrice = Globals.SafeDecimal(txtAddPrice.Text.Trim(), 0);

                item.DisplaySequence = Globals.SafeInt(txtDisplaySequence.Text.Trim(), 1);
                item.Description = fck.Value;

                ShippingModeGroupInfo modeGroup;
                TextBox txt;
                string[] arrRegionId;
                ShippingRegionInfo modeRegion;

                foreach (GridViewRow row in this.grdRegion.Rows)
                {
                    modeGroup = new ShippingModeGroupInfo();
                    modeGroup.Price = Globals.SafeDecimal(((TextBox)row.FindControl("txtModeRegionPrice")).Text, 0);
                    modeGroup.AddPrice = Globals.SafeDecimal(((TextBox)row.FindControl("txtModeRegionAddPrice")).Text, 0);

                    txt = (TextBox)this.grdRegion.Rows[row.RowIndex].FindControl("txtRegionvalue_Id");

                    // Ids are split on commas and trimmed, e.g. "3, 7" gives regions 3 and 7. An
                    // empty piece, as in "" or "3,", is skipped.
                    arrRegionId = txt.Text.Split(',');

                    foreach (string str in arrRegionId)
                    {
                        if (str.Trim().Length == 0)
                            continue;
                        modeRegion = new ShippingRegionInfo();
                        // A piece that is not an integer, such as "a", makes Convert.ToInt32 throw
                        // FormatException, and the whole read fails.
                        modeRegion.RegionId = Convert.ToInt32(str.Trim());
                        modeGroup.ModeRegions.Add(modeRegion);
                    }

                    item.ModeGroup.Add(modeGroup);
                }

                return item;
            }
            // Only stores the value. It affects the form only if it is set before
            // AttachChildControls runs on the first request.
            set
            {
                this.modeItem = value;
            }
        }

        /// <summary>
        /// Empties the main and region input fields and the editor. The display sequence box and
        /// RegionList are left as they are, so the grid keeps its groups.
        /// </summary>
        public void ClearControlValue()
        {
            txtAddPrice.Text = string.Empty;
            txtAddRegionPrice.Text = string.Empty;
            txtAddWeight.Text = string.Empty;
            txtModeName.Text = string.Empty;
            txtPrice.Text = string.Empty;
            txtRegion.Value = string.Empty;
            txtRegion_Id.Text = string.Empty;
            txtRegionPrice.Text = string.Empty;
            txtWeight.Text = string.Empty;
            fck.Value = string.Empty;
        }

        /// <summary>
        /// Copies modeItem into the controls. The name is HTML-decoded, and prices are shown with
        /// two decimals, for example 8 becomes "8.00". AddPrice is written only when it has a
        /// value; otherwise its box keeps its current text.
        /// </summary>
        private void BindControl()
        {
            this.txtModeName.Text = Globals.HtmlDecode(modeItem.Name);
            this.txtWeight.Text = modeItem.Weight.ToString();
            this.txtAddWeight.Text = modeItem.AddWeight.ToString();

            if (modeItem.AddPrice != null)
            {
                this.txtAddPrice.Text = modeItem.AddPrice.Value.ToString("F2");
            }

            this.txtPrice.Text = modeItem.Price.ToString("F2");
            this.txtDisplaySequence.Text = modeItem.DisplaySequence.ToString();

            this.fck.Value = modeItem.Description;

            Region ca;
            // Cleared first, so prefilling replaces any groups already held instead of appending
            // to them.
            this.RegionList.Clear();

            if (modeItem.ModeGroup != null && modeItem.ModeGroup.Count > 0)
            {
                foreach (ShippingModeGroupInfo modeGroup in modeItem.ModeGroup)
                {
                    ca = new Region();
                    ca.RegionPrice = modeGroup.Price;
                    ca.RegionAddPrice = modeGroup.AddPrice;

                    StringBuilder value_ID = new StringBuilder();
                    StringBuilder value_Name = new StringBuilder();
                    foreach (ShippingRegionInfo region in modeGroup.ModeRegions)
                    {
                        // Ids and names are each joined with a trailing comma, which is cut
                        // afterwards: regions 3 and 7 give "3,7". A group with no regions leaves
                        // RegionsId and Regions unset.
                        value_ID.Append(region.RegionId + ",");
                        value_Name.Append(region.RegionNmae + ",");
                    }


                    if (!string.IsNullOrEmpty(value_ID.ToString()))
                    {
                        ca.RegionsId = value_ID.ToString().Substring(0, value_ID.ToString().Length - 1);
                    }

                    if (!string.IsNullOrEmpty(value_Name.ToString()))
                    {
                        ca.Regions = value_Name.ToString().Substring(0, value_Name.ToString().Length - 1);
                    }

                    this.RegionList.Add(ca);
                }
            }
        }
    }

}
