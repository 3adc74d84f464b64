<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="blogit">
  <Hi:StatusMessage ID="Status" runat="server" Visible="false" />
  <p><asp:Label ID="lblProductNameLinkText" runat="server" /></p>
  <p><Hi:ProductNavigationDetails ID="lblProductName" runat="server" /> <asp:Label ID="lblProductName2" runat="server" /></p>
  <p><asp:Image ID="imgUrl" runat="server" /> <asp:Label ID="lblImgUrl" runat="server" /></p>
  <p>网址：<asp:Label ID="lblUrl" runat="server" /> <asp:Label ID="lblUrl2" runat="server" /></p>
</div>
