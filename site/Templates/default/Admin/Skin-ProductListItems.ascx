<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="productlistitems">
  <h2>商品列表：<asp:Literal ID="lblProductListName" runat="server" /></h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <asp:GridView ID="grdProductListItems" runat="server" AutoGenerateColumns="false" DataKeyNames="ProductId,ProductListId" EmptyDataText="列表中还没有商品">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="商品编号" DataField="ProductId" />
      <asp:BoundField HeaderText="显示顺序" DataField="DisplaySequence" />
      <asp:TemplateField HeaderText="排序">
        <ItemTemplate>
          <asp:LinkButton ID="btnRise" runat="server" CommandName="Rise" Text="上移" />
          <asp:LinkButton ID="btnFall" runat="server" CommandName="Fall" Text="下移" />
        </ItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate><asp:LinkButton ID="lkbDelete" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
  <p><asp:Button ID="lkbDelectCheck" runat="server" Text="删除选中" /></p>
  <h3>添加商品</h3>
  <p>商品名称：<asp:TextBox ID="txtSearchText" runat="server" /> <Lanvoza:ProductCategoriesDropDownList ID="dropCategories" runat="server" /> <asp:Button ID="btnSearch" runat="server" Text="查询" /></p>
  <Lanvoza:CustomGridView ID="grdProducts" runat="server" AutoGenerateColumns="false" DataKeyNames="ProductId" EmptyDataText="没有找到符合条件的商品">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="商品名称" DataField="ProductName" />
      <asp:BoundField HeaderText="商家编码" DataField="SKU" />
    </Columns>
  </Lanvoza:CustomGridView>
  <p><asp:Button ID="btnAddProduct" runat="server" Text="加入列表" /> <Lanvoza:CurrentPage ID="currentPage" runat="server" /></p>
  <UI:Pager ID="pager" runat="server" />
</div>
