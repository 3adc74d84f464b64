<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="product">
  <h1><Lanvoza:Common_ViewProduct_Name ID="lit_Common_ViewProduct_Name" runat="server" /></h1>
  <p>价格：<Lanvoza:Common_ViewProduct_Price ID="lit_Common_ViewProduct_Price" runat="server" /></p>
  <Hi:ProductOptionSelector ID="optionSelector" runat="server" />
  <p><Hi:ImageLinkButton ID="btnAddShoppingCart" runat="server" Text="加入购物车" /></p>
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
