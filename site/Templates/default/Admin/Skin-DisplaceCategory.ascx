<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="displacecategory">
  <h2>转移商品</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>
    从分类：<Lanvoza:ProductCategoriesDropDownList ID="dropCategoryFrom" runat="server" />
    转移到：<Lanvoza:ProductCategoriesDropDownList ID="dropCategoryTo" runat="server" />
    <asp:Button ID="btnSaveCategory" runat="server" Text="转移" />
  </p>
</div>
