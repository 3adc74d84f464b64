<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Backstage" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<div class="closecardorder">
  <h2>关闭点卡订单</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>订单编号：<asp:Literal ID="litOrderId" runat="server" /> 状态：<Lanvoza:OrderStatusLabel ID="lblOrderStatus" runat="server" />
    金额：<Backstage:FormatedMoneyLabelForAdmin ID="litOrderPrice" runat="server" /> 下单时间：<Lanvoza:FormatedTimeLabel ID="litDateTime" runat="server" /></p>
  <asp:DataList ID="dlstOrderItems" runat="server">
    <ItemTemplate><%# Eval("ItemDescription") %>（<%# Eval("SKU") %>） × <%# Eval("Quantity") %> <%# Eval("ItemAdjustedPrice", "{0:F2}") %></ItemTemplate>
  </asp:DataList>
  <p>关闭理由：<Backstage:CloseOrderReasonsDropDownList ID="dropCloseOrder" runat="server" /> 其他：<asp:TextBox ID="txtCloseOrder" runat="server" /></p>
  <p><asp:Button ID="btnCloseOrder" runat="server" Text="关闭订单" /></p>
</div>
