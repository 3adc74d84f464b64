/*
 * Admin page control for changing an unpaid order: it edits line-item quantities, removes items,
 * adds items by SKU and overrides freight, payment charge and discount. Each action reloads the
 * order named by the OrderId query string value and refuses to act unless the order still allows
 * the seller-confirm-pay action. It then tries the change on the in-memory order to check that
 * items remain and the total stays above zero, writes it through the Orders component and calls
 * UpdateOrderAmountByOrderId with that changed order. BindProducts then reloads the order and
 * refreshes every label and the product grid, which is bound by hand.
 */
namespace Lanvoza.Web.Management
{
    using Lanvoza.SalesManagement.Components;
    using Lanvoza.Shopping.Components;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Child controls come from the template by id, and the page needs the EditOrders privilege
    /// through the PrivilegeCheck attribute.
    /// </summary>
    [ParseChildren(true)]
    [PrivilegeCheck(Privilege.EditOrders)]
    public class EditOrder : AdminTemplatedWebControl
    {
        private Literal litOrderId;
        private FormatedMoneyLabelForAdmin litOrderPrice;
        private ActivityStatusLabel lblOrderActivityStatus;
        private PaymentStatusLabel lblOrderPaymentStatus;
        private ShippingStatusLabel lblOrderShippingStatus;
        private RefundStatusLabel lblOrderRefundStatus;
        private FormatedTimeLabel litDateTime;
        private Literal litUserName;
        private Literal litRankName;
        private CustomGridView grdProducts;
        /// <summary>
        /// The two panels are each other's opposite: BindProducts shows plOrderPay for paid orders
        /// and for cash-on-delivery orders already shipped, and plOrderNoPay otherwise.
        /// </summary>
        private Panel plOrderNoPay;
        private Panel plOrderPay;
        /// <summary>
        /// txtSKU and txtQuantity are the add-product inputs read by btnSubmit_Click; the per-row
        /// quantity box inside the grid is a separate control also named txtQuantity.
        /// </summary>
        private TextBox txtSKU;
        private TextBox txtQuantity;
        private IButton btnDelete;
        private IButton btnSubmit;
        private IButton btnCancel;
        private TextBox txtAdjustedFreight;
        private TextBox txtAdjustedPayCharge;
        private TextBox txtAdjustedDiscount;
        /// <summary>
        /// Shows the formatted order total that BindProducts computes from the stored order.
        /// </summary>
        private HtmlGenericControl litOrderTotal;
        /// <summary>
        /// Shows the order total with the three manual adjustments taken out again, so the admin
        /// sees the amount before any override.
        /// </summary>
        private HtmlGenericControl litNochangePrcie;
        private Button btnUpdateOrderAmount;

        /// <summary>
        /// Every lookup is an explicit cast, so a template control of another type throws here, and
        /// a missing id leaves a null field that fails at first use.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.litOrderId = (Literal) this.FindControl("litOrderId");
            this.litOrderPrice = (FormatedMoneyLabelForAdmin) this.FindControl("litOrderPrice");
            this.lblOrderActivityStatus = (ActivityStatusLabel) this.FindControl("lblOrderActivityStatus");
            this.lblOrderPaymentStatus = (PaymentStatusLabel) this.FindControl("lblOrderPaymentStatus");
            this.lblOrderShippingStatus = (ShippingStatusLabel) this.FindControl("lblOrderShippingStatus");
            this.lblOrderRefundStatus = (RefundStatusLabel) this.FindControl("lblOrderRefundStatus");
            this.litDateTime = (FormatedTimeLabel) this.FindControl("litDateTime");
            this.grdProducts = (CustomGridView) this.FindControl("grdProducts");
            this.plOrderNoPay = (Panel) this.FindControl("plOrderNoPay");
            this.plOrderPay = (Panel) this.FindControl("plOrderPay");
            this.txtSKU = (TextBox) this.FindControl("txtSKU");
            this.txtQuantity = (TextBox) this.FindControl("txtQuantity");
            this.litUserName = (Literal) this.FindControl("litUserName");
            this.litRankName = (Literal) this.FindControl("litRankName");
            this.btnDelete = ButtonManager.Create(this.FindControl("btnDelete"));
            this.btnSubmit = ButtonManager.Create(this.FindControl("btnSubmit"));
            this.btnCancel = ButtonManager.Create(this.FindControl("btnCancel"));
            this.txtAdjustedFreight = (TextBox) this.FindControl("txtAdjustedFreight");
            this.txtAdjustedPayCharge = (TextBox) this.FindControl("txtAdjustedPayCharge");
            this.txtAdjustedDiscount = (TextBox) this.FindControl("txtAdjustedDiscount");
            this.litOrderTotal = (HtmlGenericControl) this.FindControl("litOrderTotal");
            this.litNochangePrcie = (HtmlGenericControl) this.FindControl("litNochangePrcie");
            this.btnUpdateOrderAmount = (Button) this.FindControl("btnUpdateOrderAmount");
            // Handlers are wired on every request, not only the first, because postback events are
            // raised after this method runs and need them in place.
            this.grdProducts.ReBindData += new CustomGridView.ReBindDataEventHandler(this.grdProducts_ReBindData);
            this.grdProducts.RowEditing += new GridViewEditEventHandler(this.grdProducts_RowEditing);
            this.grdProducts.RowCancelingEdit += new GridViewCancelEditEventHandler(this.grdProducts_RowCancelingEdit);
            this.grdProducts.RowUpdating += new GridViewUpdateEventHandler(this.grdProducts_RowUpdating);
            this.grdProducts.RowDeleting += new GridViewDeleteEventHandler(this.grdProducts_RowDeleting);
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            this.btnSubmit.Click += new EventHandler(this.btnSubmit_Click);
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.btnUpdateOrderAmount.Click += new EventHandler(this.btnUpdateOrderAmount_Click);
            // The first load binds from the store; on postbacks the grid keeps its rows from view
            // state, and each handler rebinds after it changes something.
            if (!base.Page.IsPostBack)
            {
                this.BindProducts();
            }
            // Registers the client script for the grid's checkbox column, which btnDelete_Click
            // reads through the control with id checkboxCol.
            Lanvoza.Web.Controls.CheckBoxField.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
        }

        /// <summary>
        /// Setting EditIndex to -1 leaves edit mode; the rebind is needed because the grid has no
        /// data source control to refresh it.
        /// </summary>
        private void grdProducts_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            this.grdProducts.EditIndex = -1;
            this.BindProducts();
        }

        /// <summary>
        /// Puts the clicked row into edit mode so its quantity text box appears, then rebinds so
        /// the grid renders that row's edit template.
        /// </summary>
        private void grdProducts_RowEditing(object sender, GridViewEditEventArgs e)
        {
            this.grdProducts.EditIndex = e.NewEditIndex;
            this.BindProducts();
        }

        /// <summary>
        /// Picks the buy-and-get-free rule for a product and returns a bracketed link to its
        /// promotion page, or an empty string; shipmentQuantity gets the quantity plus free units.
        /// Among rules whose BuyQuantity is at most the quantity, the one with the largest
        /// BuyQuantity that covers the product wins, and on a tie the first one in the list is
        /// kept. Since buyQuantity starts at 0, a rule whose BuyQuantity is zero or less is never
        /// chosen.
        /// </summary>
        private string GetGiveDiscount(int productId, int quantity, out int shipmentQuantity)
        {
            shipmentQuantity = quantity;
            string link = string.Empty;
            IList<Lanvoza.Promotions.Components.GiveInfo> giveDiscounts = ShoppingCartPromoteProcessor.GetGiveDiscounts();
            if ((giveDiscounts != null) && (giveDiscounts.Count > 0))
            {
                int buyQuantity = 0;
                Lanvoza.Promotions.Components.GiveInfo info = null;
                foreach (Lanvoza.Promotions.Components.GiveInfo rule in giveDiscounts)
                {
                    if (quantity >= rule.BuyQuantity)
                    {
                        if (rule.BuyQuantity <= buyQuantity)
                        {
                            continue;
                        }
                        // A rule covers the product when it has an exclusion list that does not
                        // hold the product, or when its inclusion list holds it.
                        if (((rule.DisIncludeList.Count > 0) && !rule.DisIncludeList.Contains(productId)) || rule.IncludeList.Contains(productId))
                        {
                            buyQuantity = rule.BuyQuantity;
                            info = rule;
                        }
                    }
                }
                if (info != null)
                {
                    // Free units are granted once per full BuyQuantity bought; for example buy 3
                    // get 1 with quantity 7 gives 7 + (7 / 3) * 1 = 9 units to ship, because
                    // integer division drops the remainder.
                    shipmentQuantity = quantity + ((quantity / info.BuyQuantity) * info.GiveQuantity);
                    link = "[<a target=\"_blank\" href=\"" + string.Format(Globals.GetSiteUrls().UrlData.FormatUrl("FavourableDetails"), info.ActivityId) + "\" >" + info.Name + "</a>]";
                }
            }
            return link;
        }

        /// <summary>
        /// Chooses the quantity-discount rule the same way GetGiveDiscount does, using the largest
        /// qualifying Quantity threshold that covers the product. It sets itemAdjustedPrice to the
        /// discounted unit price, or to the list price when no rule matches, and returns the
        /// promotion link, or an empty string.
        /// </summary>
        private string GetQuantityDiscount(int productId, int quantity, decimal itemListPrice, out decimal itemAdjustedPrice)
        {
            itemAdjustedPrice = itemListPrice;
            string link = string.Empty;
            IList<Lanvoza.Promotions.Components.QuantityDiscountInfo> quantityDiscounts = ShoppingCartPromoteProcessor.GetQuantityDiscounts();
            if ((quantityDiscounts != null) && (quantityDiscounts.Count > 0))
            {
                int discountQuantity = 0;
                Lanvoza.Promotions.Components.QuantityDiscountInfo info = null;
                foreach (Lanvoza.Promotions.Components.QuantityDiscountInfo rule in quantityDiscounts)
                {
                    if (quantity >= rule.Quantity)
                    {
                        if (rule.Quantity <= discountQuantity)
                        {
                            continue;
                        }
                        if (((rule.DisIncludeList.Count > 0) && !rule.DisIncludeList.Contains(productId)) || rule.IncludeList.Contains(productId))
                        {
                            discountQuantity = rule.Quantity;
                            info = rule;
                        }
                    }
                }
                if (info != null)
                {
                    // DiscountValue is read on a scale of ten, so a value of 8 prices a 50.00 item
                    // at 50.00 * 0.8 = 40.00.
                    itemAdjustedPrice = itemListPrice * (info.DiscountValue / 10M);
                    link = link + "[<a target=\"_blank\" href=\"" + string.Format(Globals.GetSiteUrls().UrlData.FormatUrl("FavourableDetails"), info.ActivityId) + "\" >" + info.Name + "</a>]";
                }
            }
            return link;
        }

        private void grdProducts_ReBindData(object sender)
        {
            this.BindProducts();
        }

        /// <summary>
        /// Removes one line item through the grid's delete command. The item is first taken out of
        /// the in-memory order only as a trial, to check that at least one item stays and the total
        /// stays above zero, before anything is deleted from the store.
        /// </summary>
        private void grdProducts_RowDeleting(object source, GridViewDeleteEventArgs e)
        {
            long itemId = (long) this.grdProducts.DataKeys[e.RowIndex].Value;
            string orderId = base.Page.Request.QueryString["OrderId"];
            OrderInfo orderInfo = Lanvoza.SalesManagement.Components.Orders.GetOrderInfo(orderId);
            if (!orderInfo.CheckAction(OrderActions.SELLER_CONFIRM_PAY))
            {
                this.ShowMsg("订单已付款，不能进行修改", false);
            }
            else
            {
                // The loop breaks right after Remove, because changing the list while it is still
                // being enumerated would throw.
                foreach (LineItemInfo lineItem in orderInfo.LineItems)
                {
                    if (lineItem.ItemId == itemId)
                    {
                        orderInfo.LineItems.Remove(lineItem);
                        break;
                    }
                }
                if (orderInfo.LineItems.Count <= 0)
                {
                    this.ShowMsg("订单只有一种商品，删除失败", false);
                }
                else if (orderInfo.GetTotal() <= 0M)
                {
                    this.ShowMsg("删除该商品后订单金额少于0， 删除失败", false);
                }
                else if (Lanvoza.SalesManagement.Components.Orders.DeleteOrderProduct(itemId, orderId))
                {
                    // Recomputes the stored order amounts from the in-memory order, which already
                    // lacks the deleted item.
                    Lanvoza.SalesManagement.Components.Orders.UpdateOrderAmountByOrderId(orderInfo);
                    this.BindProducts();
                    this.ShowMsg((string) HttpContext.GetGlobalResourceObject("ManageOrderProduct", "IDS_Message_Delete_Success"), true);
                }
                else
                {
                    this.ShowMsg("未知错误，删除订单商品失败", false);
                }
            }
        }

        /// <summary>
        /// Saves a new quantity from the row being edited. For orders that are not group buys
        /// (GroupBuyId of zero or less), the give and quantity promotions are applied again, and
        /// their links are joined with a line break into the remark saved with the item. Group-buy
        /// orders keep the quantity as the shipment quantity, use the row's shown amount as the
        /// unit price, and save an empty remark.
        /// </summary>
        private void grdProducts_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            long itemId = (long) this.grdProducts.DataKeys[e.RowIndex].Value;
            string orderId = base.Page.Request.QueryString["OrderId"];
            Literal literal = (Literal) this.grdProducts.Rows[e.RowIndex].FindControl("litQuantity");
            ProductNavigationDetails details = (ProductNavigationDetails) this.grdProducts.Rows[e.RowIndex].FindControl("productNavigationDetails1");
            TextBox box = (TextBox) this.grdProducts.Rows[e.RowIndex].FindControl("txtQuantity");
            FormatedMoneyLabelForAdmin amountLabel = (FormatedMoneyLabelForAdmin) this.grdProducts.Rows[e.RowIndex].FindControl("lblAmount");
            int productId = details.ProductId;
            int quantity = 0;
            // Zero, negative or non-numeric input is rejected before the order is loaded.
            if (!int.TryParse(box.Text, out quantity) || (quantity <= 0))
            {
                this.ShowMsg("购买数量只能为大于0的正整数", false);
            }
            else
            {
                OrderInfo orderInfo = Lanvoza.SalesManagement.Components.Orders.GetOrderInfo(orderId);
                if (!orderInfo.CheckAction(OrderActions.SELLER_CONFIRM_PAY))
                {
                    this.ShowMsg("订单已付款，不能进行修改", false);
                }
                else
                {
                    int shipmentQuantity = quantity;
                    // The row's shown amount is the starting price and also the list price passed
                    // to GetQuantityDiscount, so a rule that matches again is applied to this
                    // amount.
                    decimal itemAdjustedPrice = (decimal) amountLabel.Money;
                    string remark = string.Empty;
                    if (orderInfo.GroupBuyId <= 0)
                    {
                        remark = this.GetGiveDiscount(productId, quantity, out shipmentQuantity);
                        if (!string.IsNullOrEmpty(remark))
                        {
                            remark = remark + "<br/>";
                        }
                        remark = remark + this.GetQuantityDiscount(productId, quantity, (decimal) amountLabel.Money, out itemAdjustedPrice);
                    }
                    foreach (LineItemInfo lineItem in orderInfo.LineItems)
                    {
                        if (lineItem.ItemId == itemId)
                        {
                            // A stock of null skips the check; only a known stock below the new
                            // quantity stops the update, and the return leaves before anything is
                            // saved.
                            int? stock = lineItem.Stock;
                            if ((stock.GetValueOrDefault() < quantity) && stock.HasValue)
                            {
                                this.ShowMsg("该商品的库存不足添加失败", false);
                                return;
                            }
                            // The in-memory item is changed first so that GetTotal below, and the
                            // later amount update, both see the new quantity and price.
                            lineItem.Quantity = quantity;
                            lineItem.ShipmentQuantity = shipmentQuantity;
                            lineItem.ItemAdjustedPrice = itemAdjustedPrice;
                            break;
                        }
                    }
                    if (orderInfo.GetTotal() <= 0M)
                    {
                        this.ShowMsg("删除该商品后订单金额少于0， 删除失败", false);
                    }
                    else
                    {
                        if (Lanvoza.SalesManagement.Components.Orders.UpdateOrderProductQuantity(itemId, orderId, quantity, shipmentQuantity, itemAdjustedPrice, remark))
                        {
                            Lanvoza.SalesManagement.Components.Orders.UpdateOrderAmountByOrderId(orderInfo);
                            this.ShowMsg("成功修改商品数量", true);
                        }
                        // Edit mode is left and the grid rebound whether or not the store accepted
                        // the change.
                        this.grdProducts.EditIndex = -1;
                        this.BindProducts();
                    }
                }
            }
        }

        /// <summary>
        /// Applies the three manual adjustments typed by the admin to the order and saves them only
        /// when the resulting total stays above zero. UpdateOrderAmountByOrderId returns a count,
        /// and a result above zero counts as success.
        /// </summary>
        private void btnUpdateOrderAmount_Click(object sender, EventArgs e)
        {
            OrderInfo orderInfo = Lanvoza.SalesManagement.Components.Orders.GetOrderInfo(base.Page.Request.QueryString["OrderId"]);
            if (!orderInfo.CheckAction(OrderActions.SELLER_CONFIRM_PAY))
            {
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("EditOrder", "IDS_Massage_OrderStatus_Error"), false);
            }
            else
            {
                // Each text is passed to SafeDecimal with 0 as the fallback argument.
                orderInfo.AdjustedFreight = Globals.SafeDecimal(this.txtAdjustedFreight.Text, 0M);
                orderInfo.AdjustedPayCharge = Globals.SafeDecimal(this.txtAdjustedPayCharge.Text, 0M);
                orderInfo.AdjustedDiscount = Globals.SafeDecimal(this.txtAdjustedDiscount.Text, 0M);
                if (orderInfo.GetTotal() > 0M)
                {
                    if (Lanvoza.SalesManagement.Components.Orders.UpdateOrderAmountByOrderId(orderInfo) > 0)
                    {
                        this.BindProducts();
                        this.ShowMsg((string) HttpContext.GetGlobalResourceObject("EditOrder", "IDS_Massage_EditOrder_Success"), true);
                    }
                    else
                    {
                        this.ShowMsg((string) HttpContext.GetGlobalResourceObject("EditOrder", "IDS_Massage_EditOrder_Error"), false);
                    }
                }
                else
                {
                    this.ShowMsg((string) HttpContext.GetGlobalResourceObject("EditOrder", "IDS_Massage_EditOrder_AmountError"), false);
                }
            }
        }

        /// <summary>
        /// Deletes every checked row at once. Matching items are gathered first and removed from
        /// the in-memory order afterwards, because removing them while enumerating LineItems would
        /// throw. The same trial checks as single-row deletion run before any item leaves the
        /// store, and then each item is deleted one by one.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            int deletedCount = 0;
            string orderId = base.Page.Request.QueryString["OrderId"];
            List<LineItemInfo> itemsToDelete = new List<LineItemInfo>();
            OrderInfo orderInfo = Lanvoza.SalesManagement.Components.Orders.GetOrderInfo(orderId);
            if (!orderInfo.CheckAction(OrderActions.SELLER_CONFIRM_PAY))
            {
                this.ShowMsg("订单已付款，不能进行修改", false);
            }
            else
            {
                foreach (GridViewRow row in this.grdProducts.Rows)
                {
                    CheckBox box = (CheckBox) row.FindControl("checkboxCol");
                    long itemId = (long) this.grdProducts.DataKeys[row.RowIndex].Value;
                    // The data key of each row is its item id; the same id appears only once in
                    // LineItems, so each checked row adds at most one item as long as ids are
                    // unique.
                    if (box.Checked)
                    {
                        foreach (LineItemInfo lineItem in orderInfo.LineItems)
                        {
                            if (lineItem.ItemId == itemId)
                            {
                                itemsToDelete.Add(lineItem);
                            }
                        }
                    }
                }
                foreach (LineItemInfo lineItem in itemsToDelete)
                {
                    orderInfo.LineItems.Remove(lineItem);
                }
                if (orderInfo.LineItems.Count <= 0)
                {
                    this.ShowMsg("删除所选的商品后，订单中没有商品，删除失败", false);
                }
                else if (orderInfo.GetTotal() <= 0M)
                {
                    this.ShowMsg("删除所选的商品后订单金额少于0， 删除失败", false);
                }
                else
                {
                    foreach (LineItemInfo lineItem in itemsToDelete)
                    {
                        if (Lanvoza.SalesManagement.Components.Orders.DeleteOrderProduct(lineItem.ItemId, orderId))
                        {
                            deletedCount++;
                        }
                        else
                        {
                            // An item that is still stored counts in the order's amount again.
                            orderInfo.LineItems.Add(lineItem);
                        }
                    }
                    // The amount is recomputed when at least one item was deleted; items whose
                    // deletion failed have been put back into the list, so they still count.
                    if (deletedCount > 0)
                    {
                        Lanvoza.SalesManagement.Components.Orders.UpdateOrderAmountByOrderId(orderInfo);
                        this.BindProducts();
                        this.ShowMsg((string) HttpContext.GetGlobalResourceObject("ManageOrderProduct", "IDS_Message_Delete_Success_Number"), true);
                    }
                    else
                    {
                        this.ShowMsg("请先选择要删除的商品或者订单最后一种商品不能删除", false);
                    }
                }
            }
        }

        /// <summary>
        /// Clears only the add-product inputs; nothing in the order changes.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.txtSKU.Text = string.Empty;
            this.txtQuantity.Text = string.Empty;
        }

        /// <summary>
        /// Adds a product to the order by SKU. The line item comes from GetLineItemInfoBySku,
        /// priced with the buyer's rank id, which is 0 for an order without a registered user. A
        /// SKU already in the order is refused. For orders that are not group buys, the give and
        /// quantity promotions set the shipment quantity, the adjusted price and the remark. The
        /// item joins the in-memory order before AddProductToOrder, so the amount update that
        /// follows includes it.
        /// </summary>
        private void btnSubmit_Click(object sender, EventArgs e)
        {
            string orderId = base.Page.Request.QueryString["OrderId"];
            OrderInfo orderInfo = Lanvoza.SalesManagement.Components.Orders.GetOrderInfo(orderId);
            if (!orderInfo.CheckAction(OrderActions.SELLER_CONFIRM_PAY))
            {
                this.ShowMsg("订单已付款，不能进行修改", false);
            }
            else
            {
                LineItemInfo itemInfo;
                int rankId = 0;
                if (orderInfo.UserId > 0)
                {
                    User user = Users.GetUser(orderInfo.UserId, false);
                    // This reads UserRank.Value on whatever GetUser returns for a positive user
                    // id.
                    rankId = user.UserRank.Value;
                }
                foreach (LineItemInfo lineItem in orderInfo.LineItems)
                {
                    // Compared with the trimmed input, so spaces around the typed SKU do not get a
                    // duplicate past this check.
                    if (lineItem.SKU == this.txtSKU.Text.Trim())
                    {
                        this.ShowMsg("该SKU货号商品在订单中已经存在添加失败", false);
                        return;
                    }
                }
                // Empty or non-numeric quantity text gets the same message as the row quantity update.
                int addQuantity;
                if (!int.TryParse(this.txtQuantity.Text.Trim(), out addQuantity))
                {
                    this.ShowMsg("购买数量只能为大于0的正整数", false);
                    return;
                }
                itemInfo = Lanvoza.SalesManagement.Components.Orders.GetLineItemInfoBySku(orderId, rankId, this.txtSKU.Text.Trim(), addQuantity);
                if (itemInfo == null)
                {
                    this.ShowMsg("该SKU货号商品不存在添加失败", false);
                }
                else if (itemInfo.Quantity <= 0)
                {
                    this.ShowMsg("商品数量必须大于零", false);
                }
                else
                {
                    int? stock = itemInfo.Stock;
                    int quantity = itemInfo.Quantity;
                    // As in row updating, an unknown (null) stock is not checked.
                    if ((stock.GetValueOrDefault() < quantity) && stock.HasValue)
                    {
                        this.ShowMsg("该商品的库存不足添加失败", false);
                    }
                    else
                    {
                        if (orderInfo.GroupBuyId <= 0)
                        {
                            int shipmentQuantity = itemInfo.ShipmentQuantity;
                            string giveDiscount = this.GetGiveDiscount(itemInfo.ProductId, itemInfo.Quantity, out shipmentQuantity);
                            itemInfo.ShipmentQuantity = shipmentQuantity;
                            if (!string.IsNullOrEmpty(giveDiscount))
                            {
                                giveDiscount = giveDiscount + "<br/>";
                            }
                            decimal itemAdjustedPrice = itemInfo.ItemAdjustedPrice;
                            // Unlike row updating, the quantity discount here is applied to the
                            // item's list price, not to a shown amount.
                            giveDiscount = giveDiscount + this.GetQuantityDiscount(itemInfo.ProductId, itemInfo.Quantity, itemInfo.ItemListPrice, out itemAdjustedPrice);
                            itemInfo.ItemAdjustedPrice = itemAdjustedPrice;
                            itemInfo.Remark = giveDiscount;
                        }
                        orderInfo.LineItems.Add(itemInfo);
                        if (Lanvoza.SalesManagement.Components.Orders.AddProductToOrder(itemInfo))
                        {
                            Lanvoza.SalesManagement.Components.Orders.UpdateOrderAmountByOrderId(orderInfo);
                            this.BindProducts();
                            this.ShowMsg("添加该商品的成功", true);
                        }
                        else
                        {
                            this.ShowMsg("未知错误添加商品失败", false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reloads the order and refreshes everything on the page from it, so each handler can call
        /// this after a change to show the stored result. For example, a total of 120 with freight
        /// 10, discount 5 and payment charge 2 gives 120 - 10 - 5 - 2 = 103 in litNochangePrcie.
        /// </summary>
        private void BindProducts()
        {
            OrderInfo orderInfo = Lanvoza.SalesManagement.Components.Orders.GetOrderInfo(base.Page.Request.QueryString["OrderId"]);
            // The adjustments are written back with two decimals, so the text boxes hold what was
            // stored and not what was typed.
            this.txtAdjustedFreight.Text = orderInfo.AdjustedFreight.ToString("F2");
            this.txtAdjustedPayCharge.Text = orderInfo.AdjustedPayCharge.ToString("F2");
            this.txtAdjustedDiscount.Text = orderInfo.AdjustedDiscount.ToString("F2");
            this.litOrderTotal.InnerHtml = Sales.FormatMoneyForAdmin(orderInfo.GetTotal());
            this.litNochangePrcie.InnerHtml = (((orderInfo.GetTotal() - orderInfo.AdjustedFreight) - orderInfo.AdjustedDiscount) - orderInfo.AdjustedPayCharge).ToString();
            this.lblOrderActivityStatus.StatusCode = orderInfo.ActivityStatus;
            this.lblOrderPaymentStatus.StatusCode = orderInfo.PaymentStatus;
            this.lblOrderShippingStatus.StatusCode = orderInfo.ShippingStatus;
            this.lblOrderRefundStatus.StatusCode = orderInfo.RefundStatus;
            this.litOrderPrice.Money = orderInfo.GetTotal();
            this.litOrderId.Text = orderInfo.OrderId;
            this.litDateTime.Time = orderInfo.OrderDate;
            // The stored user name is shown first and replaced with a fixed anonymous label when
            // no user is found or the user is anonymous.
            this.litUserName.Text = orderInfo.Username;
            User user = Users.GetUser(orderInfo.UserId, false);
            if ((user == null) || user.IsAnonymous)
            {
                this.litUserName.Text = "匿名用户";
            }
            else
            {
                // The rank name is added only for a registered user whose rank is found; otherwise
                // litRankName keeps its current text.
                Lanvoza.SystemServices.UserRankInfo memberRank = Lanvoza.Customers.Components.MemberManager.GetMemberRank(user.UserRank.Value);
                if (memberRank != null)
                {
                    this.litRankName.Text = "(" + memberRank.Name + ")";
                }
            }
            if ((orderInfo.PaymentStatus == PaymentStatus.Paid) || (orderInfo.IsPOD && (orderInfo.ShippingStatus == ShippingStatus.HasShipping)))
            {
                this.plOrderNoPay.Visible = false;
                this.plOrderPay.Visible = true;
            }
            else
            {
                this.plOrderNoPay.Visible = true;
                this.plOrderPay.Visible = false;
            }
            this.grdProducts.DataSource = orderInfo.LineItems;
            this.grdProducts.DataBind();
        }
    }
}
