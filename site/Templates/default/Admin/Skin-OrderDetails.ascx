<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="orderdetails">
  <h2>订单详情</h2>
  <p>订单编号：<asp:Literal ID="litOrderId" runat="server" />
    状态：<Lanvoza:PaymentStatusLabel ID="lblOrderPaymentStatus" runat="server" /> <Lanvoza:ShippingStatusLabel ID="lblOrderShippingStatus" runat="server" />
    <Lanvoza:RefundStatusLabel ID="lblOrderRefundStatus" runat="server" /> <Lanvoza:ActivityStatusLabel ID="lblOrderActivityStatus" runat="server" />
    金额：<Lanvoza:FormatedMoneyLabelForAdmin ID="litOrderPrice" runat="server" /> 下单时间：<Lanvoza:FormatedTimeLabel ID="litDateTime" runat="server" />
    <asp:HyperLink ID="btnHlPostOrder" runat="server" Text="修改订单" /></p>
  <asp:DataList ID="dlstOrderItems" runat="server">
    <ItemTemplate><%# Eval("ItemDescription") %>（<%# Eval("SKU") %>） × <%# Eval("Quantity") %> <%# Eval("ItemAdjustedPrice", "{0:F2}") %></ItemTemplate>
  </asp:DataList>
  <asp:GridView ID="grdOrderGift" runat="server" />
  <asp:GridView ID="grdOrderOption" runat="server" />
  <table>
    <tr><td>会员名：</td><td><asp:Literal ID="litUserName" runat="server" /></td></tr>
    <tr><td>会员等级：</td><td><asp:Literal ID="litRankName" runat="server" /></td></tr>
    <tr><td>收货人：</td><td><asp:Literal ID="lblShipTo" runat="server" /></td></tr>
    <tr><td>地区：</td><td><asp:Literal ID="lblRegion" runat="server" /></td></tr>
    <tr><td>地址：</td><td><asp:Literal ID="lblAddress" runat="server" /></td></tr>
    <tr><td>邮编：</td><td><asp:Literal ID="lblZipcode" runat="server" /></td></tr>
    <tr><td>电话：</td><td><asp:Literal ID="lblTellPhone" runat="server" /></td></tr>
    <tr><td>手机：</td><td><asp:Literal ID="lblPhone" runat="server" /></td></tr>
    <tr><td>电子邮件：</td><td><asp:Literal ID="litEmailAddress" runat="server" /></td></tr>
    <tr><td>发货单号：</td><td><asp:Literal ID="litShipOrderNumber" runat="server" /></td></tr>
    <tr><td>重量：</td><td><asp:Literal ID="litWeight" runat="server" /></td></tr>
    <tr><td>商品金额：</td><td><asp:Literal ID="litAmount" runat="server" /></td></tr>
    <tr><td>礼品金额：</td><td><asp:Literal ID="litGiftAmount" runat="server" /></td></tr>
    <tr><td>赠品：</td><td><asp:Literal ID="litPresentName" runat="server" /></td></tr>
    <tr><td>折扣：</td><td><asp:Literal ID="litDiscountValue" runat="server" /></td></tr>
    <tr><td>运费：</td><td><asp:Literal ID="litFreight" runat="server" /></td></tr>
    <tr><td>支付手续费：</td><td><asp:Literal ID="litPayCharge" runat="server" /></td></tr>
    <tr><td>订单选项费用：</td><td><asp:Literal ID="litOptionPrice" runat="server" /></td></tr>
    <tr><td>优惠券抵扣：</td><td><asp:Literal ID="litCouponValue" runat="server" /></td></tr>
    <tr><td>涨价或折扣：</td><td><asp:Literal ID="litDiscount" runat="server" /></td></tr>
    <tr><td>积分：</td><td><asp:Literal ID="litPoints" runat="server" /></td></tr>
    <tr><td>订单总额：</td><td><asp:Literal ID="litTotalPrice" runat="server" /></td></tr>
    <tr><td>支付方式：</td><td><asp:Literal ID="lblPaymentType" runat="server" /></td></tr>
    <tr><td>配送方式：</td><td><asp:Literal ID="lblModeName" runat="server" /></td></tr>
    <tr><td>买家备注：</td><td><asp:Literal ID="litRemark" runat="server" /></td></tr>
    <tr><td>实际配送方式：</td><td><asp:Literal ID="litRealModeName" runat="server" /></td></tr>
    <tr><td>预付款余额：</td><td><asp:Literal ID="litTotalBalance" runat="server" /></td></tr>
    <tr><td>退款：</td><td><asp:Literal ID="litIsOrderRefund" runat="server" /></td></tr>
    <tr><td>退款说明：</td><td><asp:Literal ID="litRefundOrderRemark" runat="server" /></td></tr>
    <tr><td>支付费用：</td><td><asp:Literal ID="litlPaymentPrice" runat="server" /></td></tr>
    <tr><td>配送费用：</td><td><asp:Literal ID="litlShipPrice" runat="server" /></td></tr>
    <tr><td>促销活动：</td><td><asp:Literal ID="litActivity" runat="server" /></td></tr>
    <tr><td>折扣活动：</td><td><asp:Literal ID="litDiscountActivity" runat="server" /></td></tr>
    <tr><td>物流信息：</td><td><asp:Literal ID="ltrExpressData" runat="server" /></td></tr>
    <tr><td>买家：</td><td><asp:Literal ID="lblPurchaser" runat="server" /></td></tr>
    <tr><td>买家邮箱：</td><td><asp:Literal ID="litPurchaserEmailAddress" runat="server" /></td></tr>
    <tr><td>买家地区：</td><td><asp:Literal ID="lblPurchaserRegion" runat="server" /></td></tr>
    <tr><td>买家地址：</td><td><asp:Literal ID="lblPurchaserAddress" runat="server" /></td></tr>
    <tr><td>买家手机：</td><td><asp:Literal ID="lblPurchaserPhone" runat="server" /></td></tr>
    <tr><td>买家电话：</td><td><asp:Literal ID="lblPurchaserTellPhone" runat="server" /></td></tr>
    <tr><td>QQ：</td><td><asp:Literal ID="lblPurchaserQQ" runat="server" /></td></tr>
    <tr><td>MSN：</td><td><asp:Literal ID="lblPurchaserMSN" runat="server" /></td></tr>
    <tr><td>优惠券：</td><td><asp:Literal ID="litCoupon" runat="server" /></td></tr>
  </table>
  <asp:Panel ID="plOrderSended" runat="server" Visible="false">已发货</asp:Panel>
  <asp:Panel ID="plExpress" runat="server" Visible="false">物流跟踪 <a id="power" runat="server" visible="false">查询</a></asp:Panel>
  <asp:Panel ID="refundPanel" runat="server" Visible="false">退款申请</asp:Panel>
  <h3>操作记录</h3>
  <asp:GridView ID="grdOrderActionHistorys" runat="server" />
</div>
