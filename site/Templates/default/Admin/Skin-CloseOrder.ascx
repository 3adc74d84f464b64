<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<div class="closeorder">
  <h2>关闭订单</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>订单编号：<asp:Literal ID="litOrderId" runat="server" /> 状态：<Lanvoza:OrderStatusLabel ID="lblOrderStatus" runat="server" />
    金额：<Hi:FormatedMoneyLabelForAdmin ID="litOrderPrice" runat="server" /> 下单时间：<Lanvoza:FormatedTimeLabel ID="litDateTime" runat="server" /></p>
  <asp:DataList ID="dlstOrderItems" runat="server">
    <ItemTemplate><%# Eval("ItemDescription") %>（<%# Eval("SKU") %>） × <%# Eval("Quantity") %> <%# Eval("ItemAdjustedPrice", "{0:F2}") %></ItemTemplate>
  </asp:DataList>
  <p>收货人：<asp:Label ID="lblShipTo" runat="server" /> 地区：<asp:Label ID="lblRegion" runat="server" /> 地址：<asp:Label ID="lblAddress" runat="server" />
    邮编：<asp:Label ID="lblZipcode" runat="server" /> 电话：<asp:Label ID="lblTellPhone" runat="server" /> 手机：<asp:Label ID="lblPhone" runat="server" /></p>
  <p>支付方式：<asp:Label ID="lblPaymentType" runat="server" /> 配送方式：<asp:Label ID="lblModeName" runat="server" /></p>
  <p>关闭理由：<Hi:CloseOrderReasonsDropDownList ID="dropCloseOrder" runat="server" /> 其他：<asp:TextBox ID="txtCloseOrder" runat="server" /></p>
  <p><asp:Button ID="btnCloseOrder" runat="server" Text="关闭订单" /></p>
</div>
