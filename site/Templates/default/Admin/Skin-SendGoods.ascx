<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<div class="sendgoods">
  <h2>发货</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>订单编号：<asp:Literal ID="litOrderId" runat="server" /> 状态：<Lanvoza:OrderStatusLabel ID="orderStatus" runat="server" />
    金额：<Hi:FormatedMoneyLabelForAdmin ID="litOrderPrice" runat="server" /> 下单时间：<Lanvoza:FormatedTimeLabel ID="litDateTime" runat="server" /></p>
  <asp:DataList ID="dlstOrderItems" runat="server">
    <ItemTemplate><%# Eval("ItemDescription") %>（<%# Eval("SKU") %>） × <%# Eval("Quantity") %> <%# Eval("ItemAdjustedPrice", "{0:F2}") %></ItemTemplate>
  </asp:DataList>
  <p>收货人：<asp:Label ID="lblShipTo" runat="server" /> 地区：<asp:Label ID="lblRegion" runat="server" /> 地址：<asp:Label ID="lblAddress" runat="server" />
    邮编：<asp:Label ID="lblZipcode" runat="server" /> 电话：<asp:Label ID="lblTellPhone" runat="server" /> 手机：<asp:Label ID="lblPhone" runat="server" /></p>
  <p>配送方式：<Hi:ShippingModesRadioButtonList ID="radioShippingMode" runat="server" RepeatLayout="Flow" /></p>
  <p>发货单号：<asp:TextBox ID="lblShipOrderNumber" runat="server" /> <asp:Button ID="btnSendGood" runat="server" Text="发货" /></p>
</div>
