<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<div class="editproductform">
  <h2>编辑商品</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:ProductFormView ID="productForm" runat="server" SkinName="Admin/Skin-ProductFormView.ascx" />
  <p><asp:Button ID="btnSave" runat="server" Text="保存" /> <asp:Button ID="btnReturn" runat="server" Text="返回" CausesValidation="false" /></p>
  <div id="tabProductTemplate" runat="server">
    <h3>商品选项</h3>
    <Lanvoza:ProductOptionsView ID="productOptions" runat="server" SkinName="Admin/Skin-ProductOptionsView.ascx" />
    <p><asp:Button ID="btnSaveOptions" runat="server" Text="保存选项" CausesValidation="false" /></p>
  </div>
  <h3>商品图片</h3>
  <asp:Repeater ID="rptImagesTypes" runat="server">
    <ItemTemplate>
      <h4><%# Eval("Name") %></h4>
      <asp:DataList ID="dlstImages" runat="server" DataKeyField="ProductImageId" RepeatDirection="Horizontal" DataSource='<%# ((System.Data.DataRowView)Container.DataItem).CreateChildView("ProductImages") %>'>
        <ItemTemplate>
          <asp:Label ID="lblImageUrl" runat="server" Text='<%# Eval("ImageUrl") %>' /> <%# Eval("Description") %>
          <asp:LinkButton runat="server" CommandName="Delete" CommandArgument='<%# Eval("ProductImageId") %>' Text="删除" CausesValidation="false" />
        </ItemTemplate>
      </asp:DataList>
    </ItemTemplate>
  </asp:Repeater>
  <p>
    图片类型：<Lanvoza:ProductImageTypeDropDownList ID="dropImageTypes" runat="server" />
    <asp:FileUpload ID="fileUpload" runat="server" /> 说明：<asp:TextBox ID="txtDescription" runat="server" />
    <asp:Button ID="btnSaveImage" runat="server" Text="上传图片" CausesValidation="false" />
  </p>
  <h3>相关商品</h3>
  <asp:Repeater ID="rptRelatedTypes" runat="server">
    <ItemTemplate>
      <h4><%# Eval("Name") %></h4>
      <asp:GridView ID="grdRelatedProducts" runat="server" AutoGenerateColumns="false" DataKeyNames="ProductId" DataSource='<%# ((System.Data.DataRowView)Container.DataItem).CreateChildView("RelatedProducts") %>'>
        <Columns>
          <asp:BoundField HeaderText="商品名称" DataField="ProductName" />
          <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
        </Columns>
      </asp:GridView>
    </ItemTemplate>
  </asp:Repeater>
  <asp:DataList ID="dlstRelatedTypes" runat="server" />
  <p>
    <Lanvoza:RelatedProductTypeDropDownList ID="dropRelatedTypes" runat="server" />
    <Lanvoza:ProductCategoriesDropDownList ID="dropCategories" runat="server" />
    <Lanvoza:ProductDropDownList ID="dropProducts" runat="server" />
    <asp:Button ID="btnAddRelate" runat="server" Text="加入相关商品" CausesValidation="false" />
  </p>
  <div id="tabPackageSales" runat="server">
    <h3>捆绑商品</h3>
    <asp:GridView ID="grdPackageProducts" runat="server" AutoGenerateColumns="false" DataKeyNames="ProductId" EmptyDataText="还没有捆绑商品">
      <Columns>
        <asp:BoundField HeaderText="商品名称" DataField="ProductName" />
        <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
      </Columns>
    </asp:GridView>
    <p>
      <Lanvoza:ProductCategoriesDropDownList ID="dropPackageCategories" runat="server" />
      <Lanvoza:ProductDropDownList ID="dropPackageProducts" runat="server" />
      <asp:Button ID="btnPackageAdd" runat="server" Text="加入捆绑" CausesValidation="false" />
    </p>
  </div>
</div>
