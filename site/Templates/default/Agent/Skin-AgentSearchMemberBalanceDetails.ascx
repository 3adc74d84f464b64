<%@ Control Language="C#" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="../User/Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="balancedetails">
  <h1>会员预付款明细</h1>
  <p>用户：<asp:Literal ID="litUser" runat="server" /></p>
  <p>从 <Hi:Calendar ID="calendarStart" runat="server" /> 到 <Hi:Calendar ID="calendarEnd" runat="server" /> <asp:Button ID="btnQueryBalanceDetails" runat="server" Text="查询" /></p>
  <table>
    <tr><th>时间</th><th>收入</th><th>支出</th><th>余额</th><th>备注</th></tr>
    <asp:Repeater ID="rptListItems" runat="server">
      <ItemTemplate>
        <tr><td><%# Eval("TradeDate") %></td><td><%# Eval("Income", "{0:F2}") %></td><td><%# Eval("Expenses", "{0:F2}") %></td><td><%# Eval("Balance", "{0:F2}") %></td><td><%# Eval("Remark") %></td></tr>
      </ItemTemplate>
    </asp:Repeater>
  </table>
  <Hi:CurrentPage ID="currentPage" runat="server" />
  <UI:Pager ID="pager" runat="server" />
</div>
