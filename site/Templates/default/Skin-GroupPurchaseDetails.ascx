<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Tags" Assembly="Lanvoza.Web.Tags" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Skin" TagName="Header" Src="Skin-Header.ascx" %>
<Skin:Header runat="server" />
<div class="grouppurchase">
  <asp:HiddenField ID="serverTimes" runat="server" />
  <Hi:Common_ProductImage ID="common_ProductImage" runat="server" />
  <h1><Lanvoza:Common_ViewProduct_Name runat="server" /></h1>
  <p>团购价：<Lanvoza:Common_ViewProduct_Price runat="server" /></p>
  <p><Lanvoza:Common_ViewProduct_Intro runat="server" /></p>
  <p>
    <a href="<%= Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("destinedGroupPurchase", Lanvoza.SystemServices.Globals.SafeInt(Request.QueryString["productId"], 0)) %>">参加团购</a>
    <Lanvoza:Common_ViewProduct_Buy runat="server" />
  </p>
</div>
