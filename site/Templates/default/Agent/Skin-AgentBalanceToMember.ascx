<%@ Control Language="C#" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="../User/Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="balancetomember">
  <h1>给会员转账</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <p>会员：<asp:Literal ID="litUser" runat="server" /></p>
  <p>转账金额：<asp:TextBox ID="txtReCharge" runat="server" /></p>
  <p>备注：<asp:TextBox ID="txtRemark" runat="server" /></p>
  <p><asp:Button ID="btnReChargeToMember" runat="server" Text="转账" /></p>
</div>
