<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Backstage" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<div class="accountsummary">
  <h2>预付款账户：<asp:Literal ID="litUser" runat="server" /></h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>账户余额：<Backstage:FormatedMoneyLabelForAdmin ID="lblAccountAmount" runat="server" /></p>
  <p>可用余额：<Backstage:FormatedMoneyLabelForAdmin ID="lblUseableBalance" runat="server" /></p>
  <p>冻结金额：<Backstage:FormatedMoneyLabelForAdmin ID="lblFreezeBalance" runat="server" /></p>
  <p><a href="/admin/member/BalanceDetails.aspx?userId=<%= HttpUtility.UrlEncode(Request.QueryString["userId"]) %>">预付款明细</a> <a href="/admin/member/BalanceFreezeDetails.aspx?userId=<%= HttpUtility.UrlEncode(Request.QueryString["userId"]) %>">冻结明细</a></p>
</div>
