<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Tags" Assembly="Lanvoza.Web.Tags" %>
<div class="grouppurchase">
  <asp:HiddenField ID="serverTimes" runat="server" />
  <h1><Lanvoza:Common_ViewProduct_Name runat="server" /></h1>
  <p>团购价：<Lanvoza:Common_ViewProduct_Price runat="server" /></p>
  <p><Lanvoza:Common_ViewProduct_Intro runat="server" /></p>
</div>
