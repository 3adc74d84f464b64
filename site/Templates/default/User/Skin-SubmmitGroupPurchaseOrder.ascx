<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="submmitgrouppurchaseorder">
  <h1>团购订单：确认提交</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <table id="tblAddress" runat="server">
    <tr><td>收货人：<asp:Literal ID="litShipTo" runat="server" /></td></tr>
    <tr><td>所在地区：<Hi:RegionsSelectWithDropDownList ID="radlRegion" runat="server" /></td></tr>
    <tr><td>详细地址：<asp:Literal ID="litAddress" runat="server" /> 邮编：<asp:Literal ID="litZipCode" runat="server" /></td></tr>
    <tr><td>电子邮件：<asp:Literal ID="litEmailAddress" runat="server" /> 手机：<asp:Literal ID="litCellPhone" runat="server" /> 电话：<asp:Literal ID="litTelPhone" runat="server" /></td></tr>
    <tr><td><asp:LinkButton ID="lkbtnEditAddress" runat="server" Text="修改地址" /></td></tr>
  </table>
  <table id="tblShipping" runat="server">
    <tr><td>配送方式：<asp:Literal ID="litShippingModeName" runat="server" /> <asp:LinkButton ID="lkbEditMode" runat="server" Text="修改" /></td></tr>
  </table>
  <asp:GridView ID="grdCartProduct" runat="server" AutoGenerateColumns="false">
    <Columns>
      <asp:BoundField HeaderText="商品" DataField="ItemDescription" />
      <asp:BoundField HeaderText="数量" DataField="Quantity" />
    </Columns>
  </asp:GridView>
  <p>商品金额：<asp:Literal ID="litCartMoney" runat="server" /> 积分：<asp:Literal ID="litPoint" runat="server" /> 订单总额：<asp:Literal ID="litTotalMoney" runat="server" /></p>
  <p>留言：<asp:TextBox ID="txtMessage" runat="server" /></p>
  <p><asp:Button ID="btnProStep" runat="server" Text="上一步" /> <asp:Button ID="btnCreateOrder" runat="server" Text="提交订单" /></p>
</div>
