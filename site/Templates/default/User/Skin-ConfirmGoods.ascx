<%@ Control Language="C#" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="confirmgoods">
  <h1>确认收货</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <p><asp:Label ID="lblSettingsName" runat="server" /> <asp:Literal ID="litOrderItem" runat="server" /></p>
  <p>收货人：<asp:Label ID="lblShipTo" runat="server" /> 所在地区：<asp:Label ID="lblRegion" runat="server" /> 详细地址：<asp:Label ID="lblAddress" runat="server" /></p>
  <p>邮政编码：<asp:Label ID="lblZipcode" runat="server" /> 电话号码：<asp:Label ID="lblTellPhone" runat="server" /> 手机号码：<asp:Label ID="lblPhone" runat="server" /></p>
  <p>支付方式：<asp:Label ID="lblPaymentType" runat="server" /> 配送方式：<asp:Label ID="lblModeName" runat="server" /></p>
  <p><asp:Button ID="btnConfirmGoods" runat="server" Text="确认收货" /></p>
</div>
