<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="productlists">
  <h2>商品列表</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <asp:Label ID="lblProductListId" runat="server" Visible="false" />
  <asp:TextBox ID="txtListName" runat="server" Visible="false" />
  <asp:DataList ID="dlstProductList" runat="server" DataKeyField="ProductListId">
    <ItemTemplate>
      <%# Eval("ListName") %>
      <Lanvoza:ProductCategoriesDropDownList ID="dropCategories" runat="server" Enabled="false" />
      <asp:LinkButton ID="btnEdit" runat="server" CommandName="Edit" Text="编辑" />
      <a href="/admin/product/ProductListItems.aspx?pListId=<%# Eval("ProductListId") %>">管理商品</a>
    </ItemTemplate>
    <EditItemTemplate>
      <asp:TextBox ID="txtListName" runat="server" Text='<%# Eval("ListName") %>' />
      <Lanvoza:ProductCategoriesDropDownList ID="dropEditCategories" runat="server" />
      <asp:LinkButton ID="btnUpdate" runat="server" CommandName="Update" Text="保存" />
      <asp:LinkButton ID="btnCancel" runat="server" CommandName="Cancel" Text="取消" />
    </EditItemTemplate>
  </asp:DataList>
</div>
