<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="product">
  <h1><Lanvoza:Common_ViewProduct_Name runat="server" /></h1>
  <p>套餐价：<Lanvoza:Common_ViewProduct_Price runat="server" /></p>
  <Hi:ProductOptionSelector ID="optionSelector" runat="server" />
  <p><Hi:ImageLinkButton ID="btnAddShoppingCart" runat="server" Text="购买套餐" /></p>
</div>
