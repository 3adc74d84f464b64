<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="salessettings">
  <h2>销售设置</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>自动确认订单：<UI:YesNoRadioButtonList ID="ynrblAutoConfirmOrder" runat="server" /></p>
  <p>推荐提成（%）：<asp:TextBox ID="txtReferralDeduct" runat="server" /></p>
  <p><asp:Button ID="btnChangeSalesSettings" runat="server" Text="保存" /></p>
</div>
