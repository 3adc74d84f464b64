<%@ Control Language="C#" %>
<asp:Repeater ID="rptListItems" runat="server">
  <ItemTemplate>
    <p class="freeze"><%# Eval("FreezeTime") %> 冻结金额：<%# Eval("Amount", "{0:F2}") %> <%# Eval("Remark") %></p>
  </ItemTemplate>
</asp:Repeater>
