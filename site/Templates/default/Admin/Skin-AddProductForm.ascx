<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<div class="addproductform">
  <h2>发布商品</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:ProductFormView ID="productForm" runat="server" SkinName="Admin/Skin-ProductFormView.ascx" />
  <div id="tabProductTemplate" runat="server"><h3>商品选项</h3><Lanvoza:ProductOptionsView ID="productOptions" runat="server" SkinName="Admin/Skin-ProductOptionsView.ascx" /></div>
  <div id="tabPackageSales" runat="server"><h3>捆绑商品</h3><Lanvoza:PackageProductsView ID="packageProducts" runat="server" SkinName="Admin/Skin-PackageProductsView.ascx" /></div>
  <h3>相关商品</h3>
  <Lanvoza:RelatedProductsView ID="relatedProducts" runat="server" SkinName="Admin/Skin-RelatedProductsView.ascx" />
  <p><asp:Button ID="btnAdd" runat="server" Text="发布" /></p>
</div>
