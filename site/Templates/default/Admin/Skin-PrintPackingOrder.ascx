<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="printpackingorder">
  <h2>配货单</h2>
  <p>订单编号：<asp:Literal ID="litOrderId" runat="server" /> 下单时间：<Lanvoza:FormatedTimeLabel ID="litDateTime" runat="server" /></p>
  <p>买家：<asp:Literal ID="litPurchaserUsername" runat="server" /> 买家手机：<asp:Literal ID="litPurchaserPhone" runat="server" /></p>
  <table>
    <tr><td>收货人：</td><td><asp:Literal ID="litUsername" runat="server" /></td></tr>
    <tr><td>地区：</td><td><asp:Literal ID="litRegion" runat="server" /></td></tr>
    <tr><td>地址：</td><td><asp:Literal ID="litAddress" runat="server" /></td></tr>
    <tr><td>邮编：</td><td><asp:Literal ID="litZipcode" runat="server" /></td></tr>
    <tr><td>电话：</td><td><asp:Literal ID="litTellphone" runat="server" /></td></tr>
    <tr><td>手机：</td><td><asp:Literal ID="litPhone" runat="server" /></td></tr>
    <tr><td>买家备注：</td><td><asp:Literal ID="litRemark" runat="server" /></td></tr>
  </table>
  <asp:DataList ID="dlOrderItems" runat="server">
    <ItemTemplate><%# Eval("ItemDescription") %>（<%# Eval("SKU") %>） × <%# Eval("ShipmentQuantity") %></ItemTemplate>
  </asp:DataList>
  <asp:GridView ID="grdOrderGift" runat="server" AutoGenerateColumns="false" ShowHeader="false">
    <Columns><asp:BoundField DataField="GiftName" /></Columns>
  </asp:GridView>
</div>
