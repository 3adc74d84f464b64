/*
 * Shows the customer lookup lists of a category, each with a grid of its items. In the grid the
 * user ticks items and sets a default, a sale price, discount participation and a description.
 * CategoryId, kept in view state, drives RecordSet, which queries ProductCatalogManager on every
 * read; BindOptions binds the repeater and records HasValue. Each repeater item loads its own
 * items grid, and each row is pre-filled from a selection stored through the SelectedItems setter.
 * The SelectedItems getter reads the posted grids back into a dictionary keyed by item id.
 */
namespace Lanvoza.Backstage.Controls
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Globalization;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using Lanvoza.Web.Controls;
	using Lanvoza.Common;
	using Lanvoza.SystemServices;
	using Lanvoza.SystemServices;

	/// <summary>
	/// 商品选择属性自定义控件
	/// </summary>
	[ParseChildren(true)]
	public class ProductOptionsView : AdminTemplatedWebControl
    {
        #region 声明控件

        private Repeater rptOptions;
        /// <summary>
        /// Per-request cache of the selection stored in view state, filled by the Items property.
        /// </summary>
        private Dictionary<int, ProductLookupListInfo> items;
        #endregion


        #region  重载方法
        protected override void OnInit(EventArgs e)
        {
            // A null SkinName selects the default options skin; otherwise SkinName is used as
            // given.
            if (SkinName == null)
            {
                ExternalSkinFileName = "Admin/ProductCatalog/View/View-ProductOptions.ascx";
            }
            else
            {
                ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            rptOptions = (Repeater)FindControl("rptOptions");
            // The item grids are created and bound inside each repeater item, so their rows exist
            // only after BindOptions binds the repeater.
            rptOptions.ItemDataBound += new RepeaterItemEventHandler(rptOptions_ItemDataBound);
        }

        #endregion

        #region 事件处理
        private void rptOptions_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // The data item's CLListId selects which lookup list's items load into this item's
            // grid.
            int lookupListId = Convert.ToInt32(DataBinder.Eval(e.Item.DataItem, "CLListId"), CultureInfo.InvariantCulture);

            GridView gvwOptionItems = e.Item.FindControl("grdOptionItems") as GridView;

            if (gvwOptionItems != null)
            {
                // The row handler is attached before DataBind so every row is pre-filled as it is
                // bound.
                gvwOptionItems.RowDataBound += new GridViewRowEventHandler(grdOptionItems_RowDataBound);
                gvwOptionItems.DataSource = ProductCatalogManager.GetCustomerLookupItems(lookupListId);
                gvwOptionItems.DataBind();
            }
        }

        private void grdOptionItems_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and other non-data rows carry no item and are left alone.
            if (e.Row.RowType != DataControlRowType.DataRow)
            {
                return;
            }
            //绑定价格
            TextBox txtSalePrice = e.Row.FindControl("txtSalePrice") as TextBox;
            object salePrice = DataBinder.Eval(e.Row.DataItem, "SalePrice");
            // The row's own sale price is shown first with two decimals in the current culture,
            // e.g. 1234.5 as 1,234.50 under en-US.
            if (salePrice != null && salePrice != DBNull.Value)
            {
                txtSalePrice.Text = ((decimal)salePrice).ToString("N2");
            }
            // Without a stored selection, rows keep only that default price and stay unticked.
            if (Items == null || Items.Count <= 0)
            {
                return;
            }

            int cllitemId = Convert.ToInt32(DataBinder.Eval(e.Row.DataItem, "CLLItemId"), CultureInfo.InvariantCulture);
            CheckBox chkSelect = e.Row.FindControl("chkSelect") as CheckBox;
            GroupRadioButton radIsDefault = e.Row.FindControl("radIsDefault") as GroupRadioButton;

            CheckBox chkParticipateInDiscount = e.Row.FindControl("chkParticipateInDiscount") as CheckBox;
            TextBox txtdescription = e.Row.FindControl("txtDescription") as TextBox;
            // For a selected item the default price is cleared first, so a stored entry without
            // its own price shows an empty box.
            if (Items.ContainsKey(cllitemId))
            {
                txtSalePrice.Text = string.Empty;
                if (chkSelect != null)
                    chkSelect.Checked = true;

                if (radIsDefault != null)
                {
                    radIsDefault.Checked = Items[cllitemId].IsDefault;
                }
                if (txtSalePrice != null && Items[cllitemId].SalePrice.HasValue)
                    txtSalePrice.Text = Items[cllitemId].SalePrice.Value.ToString("N2");
                if (chkParticipateInDiscount != null)
                {
                    chkParticipateInDiscount.Checked = Items[cllitemId].ParticipateInDiscount;
                }

                if (txtdescription != null)
                {
                    txtdescription.Text = Items[cllitemId].Description;
                }

            }
        }
        #endregion

        #region 共有方法
        /// <summary>
        /// 绑定属性
        /// </summary>
        public void BindOptions()
        {
            // A category id of 0 or less binds no data, leaving the repeater empty.
            if (CategoryId > 0)
            {
                rptOptions.DataSource = RecordSet.Items;
            }
            else
            {
                rptOptions.DataSource = null;
            }
            rptOptions.DataBind();
            // RecordSet runs a new query on this read too; with no category it is empty, so
            // HasValue becomes false.
            this.ViewState["HasValue"] = RecordSet.Items.Count > 0;
        }

        #endregion
        #region 公共属性

        /// <summary>
        /// False until BindOptions has stored a value.
        /// </summary>
        public bool HasValue
        {
            get
            {
                if (this.ViewState["HasValue"] == null)
                {
                    return false;
                }
                return (bool)this.ViewState["HasValue"];
            }
        }

        /// <summary>
        /// 获取分类下的属性值
        /// </summary>
        public RecordSet<int, CustomerLookupListInfo> RecordSet
        {
            get
            {
                // An empty set is returned when no category is set; otherwise the query result
                // replaces it.
                RecordSet<int, CustomerLookupListInfo> records = new RecordSet<int, CustomerLookupListInfo>();
                if (CategoryId > 0)
                {
                    records = ProductCatalogManager.GetCustomerLookupLists(CategoryId);
                }

                return records;
            }
        }


        /// <summary>
        /// 获取或设置商品分类编号
        /// </summary>
        public int CategoryId
        {
            get
            {
                if (this.ViewState["CategoryId"] == null)
                {
                    return 0;
                }
                // Returns 0 when no category has been stored.
                return (int)this.ViewState["CategoryId"];
            }
            set
            {
                this.ViewState["CategoryId"] = value;
            }
        }

        /// <summary>
        /// 获取选中的属性
        /// </summary>
        public Dictionary<int, ProductLookupListInfo> SelectedItems
        {
            get
            {
                // Built fresh from the posted grid controls on each read; the copy written by the
                // setter is not consulted here.
                Dictionary<int, ProductLookupListInfo> items = new Dictionary<int, ProductLookupListInfo>();
                foreach (RepeaterItem item in rptOptions.Items)
                {
                    Label lblCLLId = item.FindControl("lblCLLId") as Label;
                    // A label that is not a number gives list id 0.
                    int cllId = Globals.SafeInt(lblCLLId.Text, 0);
                    GridView grd = item.FindControl("grdOptionItems") as GridView;
                    if (grd != null)
                    {
                        foreach (GridViewRow row in grd.Rows)
                        {
                            CheckBox chk = row.FindControl("chkSelect") as CheckBox;
                            decimal? salePrice = null;
                            if (chk != null && chk.Checked)
                            {
                                // The grid's data key is the item id and the dictionary key;
                                // Dictionary.Add throws if the same item id is ticked in two
                                // grids.
                                int cllitemId = Convert.ToInt32(grd.DataKeys[row.RowIndex].Value, CultureInfo.InvariantCulture);
                                GroupRadioButton rbt = row.FindControl("radIsDefault") as GroupRadioButton;
                                TextBox txtSalePrice = row.FindControl("txtSalePrice") as TextBox;
                                TextBox txtdescription = row.FindControl("txtDescription") as TextBox;
                                CheckBox chkParticipateInDiscount = row.FindControl("chkParticipateInDiscount") as CheckBox;
                                // Empty text leaves the price null. Text that SafeDecimal turns
                                // into 0 or less also gives null, and the default item always gets
                                // null. For example, "12.5" stays 12.5 on a normal item but
                                // becomes null when that row is the default.
                                if (txtSalePrice.Text.Trim().Length > 0)
                                {
                                    salePrice = Globals.SafeDecimal(txtSalePrice.Text, 0);
                                    if (salePrice.Value <= 0)
                                    {
                                        salePrice = null;
                                    }
                                    if (rbt.Checked)
                                    {
                                        salePrice = null;
                                    }
                                }
                                items.Add(cllitemId, new ProductLookupListInfo(0, cllId, cllitemId, salePrice, chkParticipateInDiscount.Checked, txtdescription.Text.Trim(), rbt.Checked));
                            }
                        }
                    }
                }
                return items;
            }
            set
            {
                // Stored only so Items can pre-fill rows; it must be set before BindOptions for
                // the grids to show it.
                this.ViewState["selectedItems"] = value;
            }
        }

        private Dictionary<int, ProductLookupListInfo> Items
        {
            get
            {
                // Once found, the view state copy is cached in the field; while nothing is stored
                // each read returns null.
                if (items == null)
                {
                    items = this.ViewState["selectedItems"] as Dictionary<int, ProductLookupListInfo>;
                }
                return items;
            }
        }
        #endregion

        /// <summary>
        /// Exposes EnsureChildControls so a caller can build the repeater before setting CategoryId
        /// and calling BindOptions.
        /// </summary>
        public void EnsureControls()
        {
            EnsureChildControls();
        }

    }

}
