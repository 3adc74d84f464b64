<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Backstage" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<div class="editcardorder">
  <h2>修改点卡订单</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>订单编号：<asp:Literal ID="litOrderId" runat="server" /> 状态：<Lanvoza:OrderStatusLabel ID="orderStatus" runat="server" />
    金额：<Backstage:FormatedMoneyLabelForAdmin ID="litOrderPrice" runat="server" /> 下单时间：<Lanvoza:FormatedTimeLabel ID="litDateTime" runat="server" /></p>
  <asp:DataList ID="dlstOrderItems" runat="server">
    <ItemTemplate><%# Eval("ItemDescription") %>（<%# Eval("SKU") %>） × <%# Eval("Quantity") %> <%# Eval("ItemAdjustedPrice", "{0:F2}") %></ItemTemplate>
  </asp:DataList>
  <p>商品金额：<asp:Label ID="lblOrderPrice" runat="server" />
    支付手续费：<asp:TextBox ID="txtAdjustedPayCharge" runat="server" /> 涨价或折扣：<asp:TextBox ID="txtAdjustedDiscount" runat="server" />
    <asp:Button ID="btnUpdateOrderAmount" runat="server" Text="修改订单金额" /></p>
  <p>订单总额：<span id="htmlAmount" runat="server"></span></p>
</div>
