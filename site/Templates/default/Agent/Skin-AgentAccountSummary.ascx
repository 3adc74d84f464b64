<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="../User/Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="accountsummary">
  <h1>我的预付款账户</h1>
  <p>用户：<asp:Literal ID="litUser" runat="server" /></p>
  <p>账户余额：<Lanvoza:Common_Advance_BalanceMoney runat="server" /></p>
  <p>可用余额：<Lanvoza:Common_Advance_UsableBalance runat="server" /></p>
  <p>冻结金额：<Lanvoza:Common_Advance_FrozenMoney runat="server" /></p>
</div>
