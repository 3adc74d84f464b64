<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="productcategories">
  <h2>商品分类</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>
    <asp:LinkButton ID="lkOpenTree" runat="server" Text="全部展开" />
    <asp:LinkButton ID="lkEditCatetgories" runat="server" Text="编辑选中" />
    <asp:LinkButton ID="lkDisplaceCategory" runat="server" Text="转移商品" />
    <asp:LinkButton ID="lkDeleteCategory" runat="server" Text="删除选中" />
  </p>
  <asp:TreeView ID="treeProductCategories" runat="server" ShowCheckBoxes="All" ExpandDepth="FullyExpand" />
</div>
