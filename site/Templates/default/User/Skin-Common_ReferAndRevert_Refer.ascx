<%@ Control Language="C#" %>
<asp:DataList ID="dlstPtConsultationReply" runat="server">
  <ItemTemplate>
    <p class="consultation"><%# Eval("ConsultationDate") %> 咨询：<%# Eval("ConsultationText") %></p>
  </ItemTemplate>
</asp:DataList>
