<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="managecategories">
  <h2>商品分类</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p><a href="/admin/product/AddProductCategory.aspx">添加分类</a></p>
  <asp:GridView ID="grdTopCategries" runat="server" AutoGenerateColumns="false" DataKeyNames="CategoryId" EmptyDataText="还没有商品分类">
    <Columns>
      <asp:TemplateField HeaderText="分类名称">
        <ItemTemplate>
          <asp:Label ID="lblCategoryName" runat="server" />
          <span id="spShowImage" runat="server"><asp:LinkButton ID="btnDeleteImage" runat="server" CommandName="DeleteImage" Text="删除图标" /></span>
        </ItemTemplate>
      </asp:TemplateField>
      <asp:BoundField HeaderText="显示顺序" DataField="DisplaySequence" />
      <asp:TemplateField HeaderText="排序">
        <ItemTemplate>
          <asp:LinkButton ID="btnRise" runat="server" CommandName="Rise" Text="上移" />
          <asp:LinkButton ID="btnFall" runat="server" CommandName="Fall" Text="下移" />
        </ItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate><a href='/admin/product/EditProductCategory.aspx?categoryId=<%# Eval("CategoryId") %>'>编辑</a> <asp:LinkButton ID="lkbDelete" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
</div>
