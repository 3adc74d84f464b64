<%@ Control Language="C#" %>
<asp:Repeater ID="rptListItems" runat="server">
  <ItemTemplate>
    <p class="balance"><%# Eval("TradeDate") %> 收入：<%# Eval("Income", "{0:F2}") %> 支出：<%# Eval("Expenses", "{0:F2}") %> 余额：<%# Eval("Balance", "{0:F2}") %> <%# Eval("Remark") %></p>
  </ItemTemplate>
</asp:Repeater>
