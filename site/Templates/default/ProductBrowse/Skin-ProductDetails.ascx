<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Tags" Namespace="Lanvoza.Web.Tags" Assembly="Lanvoza.Web.Tags" %>
<%@ Register TagPrefix="Skin" TagName="Header" Src="../Skin-Header.ascx" %>
<Skin:Header runat="server" />
<div class="product">
  <Hi:Common_ProductImage ID="common_ProductImage" runat="server" />
  <a href="<%= Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("ProductImages", Lanvoza.SystemServices.Globals.SafeInt(Request.QueryString["productId"], 0)) %>" target="_blank">查看图片</a>
  <h1><Lanvoza:Common_ViewProduct_Name ID="lit_Common_ViewProduct_Name" runat="server" /></h1>
  <p>价格：<Lanvoza:Common_ViewProduct_Price ID="lit_Common_ViewProduct_Price" runat="server" /></p>
  <Hi:ProductOptionSelector ID="optionSelector" runat="server" />
  <p><Hi:ImageLinkButton ID="btnAddShoppingCart" runat="server" Text="加入购物车" /><Hi:ImageLinkButton ID="btnAddNotify" runat="server" Text="到货通知" /></p>
  <p>
    <Lanvoza:Common_ViewProduct_Favorite runat="server" />
    <Lanvoza:Common_ViewProduct_Review runat="server" />
    <a href="<%= Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("ProductConsultations", Lanvoza.SystemServices.Globals.SafeInt(Request.QueryString["productId"], 0)) %>">咨询</a>
    <a href="<%= Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("IntroducedToFriend", Lanvoza.SystemServices.Globals.SafeInt(Request.QueryString["productId"], 0)) %>">推荐给好友</a>
    <Tags:Common_ViewProduct_Blog runat="server" Text="引用到博客" />
  </p>
  <Lanvoza:Common_GoodsList_Browsed runat="server">
    <SkinTemplate>
      <Hi:CustomRepeater ID="rptListItems" runat="server">
        <ItemTemplate>
          <a href="<%# Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("productDetails", Eval("ProductId")) %>"><%# Eval("ProductName") %></a>
        </ItemTemplate>
      </Hi:CustomRepeater>
      <table><tr id="tblrbtn" runat="server"><td><Hi:ImageLinkButton ID="btnDeleteListItems" runat="server" Text="清除浏览记录" /></td></tr></table>
    </SkinTemplate>
  </Lanvoza:Common_GoodsList_Browsed>
</div>
