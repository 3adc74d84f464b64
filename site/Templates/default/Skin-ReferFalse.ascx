<%@ Control Language="C#" %>
<div class="refer">
  <p><asp:Label ID="lblMessage" runat="server" /></p>
  <p><asp:Button ID="btnBack" runat="server" /></p>
</div>
