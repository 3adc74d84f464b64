<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="mondifyaddress">
  <h1>修改收货地址</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:ShipppingAddressRadioButtonList ID="radlAddress" runat="server" AutoPostBack="true" />
  <p>收货人：<asp:TextBox ID="txtShipTo" runat="server" /></p>
  <p>所在地区：<Hi:RegionsSelectWithDropDownList ID="dropRegions" runat="server" /></p>
  <p>详细地址：<asp:TextBox ID="txtAddress" runat="server" /></p>
  <p>邮政编码：<asp:TextBox ID="txtPostCode" runat="server" /></p>
  <p>电子邮件：<asp:TextBox ID="txtEmail" runat="server" /></p>
  <p>电话号码：<asp:TextBox ID="txtTelPhone" runat="server" /></p>
  <p>手机号码：<asp:TextBox ID="txtMPhone" runat="server" /></p>
  <p><asp:Button ID="btnMondifyAddress" runat="server" Text="修改" /> <asp:Button ID="btnReturn" runat="server" Text="返回" /></p>
</div>
