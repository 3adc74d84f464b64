<%@ Control Language="C#" %>
<asp:Repeater ID="rptListItems" runat="server">
  <ItemTemplate>
    <p class="drawrequest"><%# Eval("RequestTime") %> 提现金额：<%# Eval("Amount", "{0:F2}") %> 状态：<%# HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_Text" + Eval("RequestStatus")) ?? HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_TextOther") %> <%# Eval("Remark") %></p>
  </ItemTemplate>
</asp:Repeater>
