<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Backstage" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<div class="productunclassified">
  <h2>商品归类</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Backstage:ProductSearch ID="productSearch" runat="server">
    <SkinTemplate>
      <p>
        商品名称：<asp:TextBox ID="txtSearchText" runat="server" />
        商家编码：<asp:TextBox ID="txtSKU" runat="server" />
        <Lanvoza:ProductCategoriesDropDownList ID="dropCategories" runat="server" />
        每页显示：<Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" />
        <asp:Button ID="btnSearch" runat="server" Text="查询" />
      </p>
    </SkinTemplate>
  </Backstage:ProductSearch>
  <Lanvoza:CustomGridView ID="grdProducts" runat="server" AutoGenerateColumns="false" DataKeyNames="ProductId" EmptyDataText="没有找到符合条件的商品">
    <Columns>
      <Lanvoza:CheckBoxField />
      <asp:BoundField HeaderText="商品名称" DataField="ProductName" HtmlEncode="false" />
      <asp:BoundField HeaderText="商家编码" DataField="SKU" />
      <asp:TemplateField HeaderText="主分类"><ItemTemplate><asp:Literal ID="litMainCategory" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="扩展分类">
        <ItemTemplate>
          <asp:GridView ID="grdExtendCategories" runat="server" AutoGenerateColumns="false" DataKeyNames="CategoryId" ShowHeader="false">
            <Columns>
              <asp:BoundField DataField="Name" />
              <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
            </Columns>
          </asp:GridView>
          添加到：<Lanvoza:ProductCategoriesDropDownList ID="dropAddToCategories" runat="server" AutoPostBack="true" />
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </Lanvoza:CustomGridView>
  <p>
    转移到：<Lanvoza:ProductCategoriesDropDownList ID="dropMoveToCategories" runat="server" />
    <asp:Button ID="btnMove" runat="server" Text="转移" />
    <asp:Button ID="btnDelete" runat="server" Text="删除" />
    <Lanvoza:CurrentPage ID="currentPage" runat="server" />
  </p>
  <UI:Pager ID="pager" runat="server" />
</div>
