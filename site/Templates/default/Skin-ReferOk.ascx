<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="refer">
  <p><asp:Label ID="lblMessage" runat="server" /></p>
  <p><Hi:ImageLinkButton ID="btnBack" runat="server" /></p>
</div>
