<%@ Control Language="C#" %>
<div class="adminhome">
  <asp:Literal ID="litMainForm" runat="server" /></iframe>
</div>
