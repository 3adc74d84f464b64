<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Backstage" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<div class="cardorderdetails">
  <h2>点卡订单详情</h2>
  <p>订单编号：<asp:Literal ID="litOrderId" runat="server" /> 状态：<Lanvoza:OrderStatusLabel ID="orderStatus" runat="server" />
    金额：<Backstage:FormatedMoneyLabelForAdmin ID="litOrderPrice" runat="server" /> 下单时间：<Lanvoza:FormatedTimeLabel ID="litDateTime" runat="server" /></p>
  <asp:DataList ID="dlstOrderItems" runat="server">
    <ItemTemplate><%# Eval("ItemDescription") %>（<%# Eval("SKU") %>） × <%# Eval("Quantity") %> <%# Eval("ItemAdjustedPrice", "{0:F2}") %></ItemTemplate>
  </asp:DataList>
  <h3>点卡</h3>
  <asp:GridView ID="grdOrderCard" runat="server" />
  <asp:GridView ID="grdOrderGift" runat="server" />
  <table>
    <tr><td>商品金额：</td><td><asp:Literal ID="litAmount" runat="server" /></td></tr>
    <tr><td>折扣：</td><td><asp:Literal ID="litDiscountValue" runat="server" /></td></tr>
    <tr><td>支付手续费：</td><td><asp:Literal ID="litPayCharge" runat="server" /></td></tr>
    <tr><td>优惠券：</td><td><asp:Literal ID="litCoupon" runat="server" /></td></tr>
    <tr><td>优惠券抵扣：</td><td><asp:Literal ID="litCouponValue" runat="server" /></td></tr>
    <tr><td>涨价或折扣：</td><td><asp:Literal ID="litDiscount" runat="server" /></td></tr>
    <tr><td>订单总额：</td><td><asp:Literal ID="litTotalPrice" runat="server" /></td></tr>
  </table>
  <h3>状态记录</h3>
  <asp:GridView ID="grdOrderStatusChanges" runat="server" />
  <h3>操作记录</h3>
  <asp:GridView ID="grdOrderActionHistorys" runat="server" />
</div>
