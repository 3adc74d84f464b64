<%@ Control Language="C#" %>
<asp:DataList ID="dlstPointHistorys" runat="server">
  <ItemTemplate>
    <p class="point"><%# Eval("TradeDate") %> 增加：<%# Eval("Increased") %> 减少：<%# Eval("Reduced") %> 积分：<%# Eval("Points") %> <%# Eval("Remark") %></p>
  </ItemTemplate>
</asp:DataList>
