<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="affiche">
  <h1><Lanvoza:Common_Affiche_Title runat="server" /></h1>
  <p>发布时间：<Lanvoza:Common_Affiche_Time runat="server" /></p>
  <div><Lanvoza:Common_Affiche_Content runat="server" /></div>
  <p><asp:Label ID="lblFront" runat="server" Text="上一篇：" /><Hi:ImageLinkButton ID="btnFront" runat="server" /></p>
  <p><asp:Label ID="lblNext" runat="server" Text="下一篇：" /><Hi:ImageLinkButton ID="btnNext" runat="server" /></p>
</div>
