<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="editproductcategory">
  <h2>编辑商品分类</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:ProductCategoryView ID="editProductCategory" runat="server" SkinName="Admin/Skin-ProductCategoryView.ascx" />
  <p><asp:Button ID="btnSaveCategory" runat="server" Text="保存" /></p>
</div>
