<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Skin" TagName="Header" Src="../Skin-Header.ascx" %>
<Skin:Header runat="server" />
<div class="product">
  <Hi:Common_ProductImage ID="common_ProductImage" runat="server" />
  <h1><Lanvoza:Common_ViewProduct_Name runat="server" /></h1>
  <p>套餐价：<Lanvoza:Common_ViewProduct_Price runat="server" /></p>
  <Lanvoza:Common_ViewProduct_BindProduct runat="server">
    <SkinTemplate>
      套餐包含：
      <asp:DataList ID="rptPackagesProducts" runat="server">
        <ItemTemplate>
          <a href="<%# Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("productDetails", Eval("ProductId")) %>"><%# Eval("ProductName") %></a>
        </ItemTemplate>
      </asp:DataList>
    </SkinTemplate>
  </Lanvoza:Common_ViewProduct_BindProduct>
  <Hi:ProductOptionSelector ID="optionSelector" runat="server" />
  <p><Hi:ImageLinkButton ID="btnAddShoppingCart" runat="server" Text="购买套餐" /></p>
</div>
