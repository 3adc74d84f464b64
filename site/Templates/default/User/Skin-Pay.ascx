<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="pay">
  <h1>预付款支付</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <p>订单编号：<asp:Label ID="lblOrderId" runat="server" /></p>
  <p>订单金额：<Lanvoza:FormatedMoneyLabel ID="lblOrderAmount" runat="server" /></p>
  <p>可用余额：<Lanvoza:Common_Advance_UsableBalance runat="server" /></p>
  <p>交易密码：<asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
  <p><asp:Button ID="btnRefer" runat="server" Text="确认支付" /></p>
</div>
