<%@ Control Language="C#" %>
<asp:DataList ID="dlstPtConsultationReplyed" runat="server">
  <ItemTemplate>
    <p class="consultation"><%# Eval("ConsultationDate") %> 咨询：<%# Eval("ConsultationText") %> <%# Eval("ReplyDate") %> 回复：<%# Eval("ReplyText") %></p>
  </ItemTemplate>
</asp:DataList>
