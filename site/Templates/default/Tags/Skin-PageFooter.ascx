<%@ Control Language="C#" %>
<div class="footer">
  <asp:Literal ID="lblFooter" runat="server" />
  <asp:Literal ID="lblCopyright" runat="server" />
</div>
