<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="productonsales">
  <h2>出售中的商品</h2>
  <p>
    商品名称：<asp:TextBox ID="txtSearchText" runat="server" />
    商家编码：<asp:TextBox ID="txtSKU" runat="server" />
    <Lanvoza:ProductCategoriesDropDownList ID="dropCategories" runat="server" />
    <Lanvoza:BrandCategoriesDropDownList ID="dropBrandCategories" runat="server" />
    <Lanvoza:SupplierDropDownList ID="dropSuppliers" runat="server" />
    每页显示：<Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" />
    <asp:Button ID="btnSearch" runat="server" Text="查询" />
  </p>
  <Lanvoza:CustomGridView ID="grdProducts" runat="server" AutoGenerateColumns="false" DataKeyNames="ProductId" EmptyDataText="没有找到符合条件的商品">
    <Columns>
      <Lanvoza:CheckBoxField />
      <asp:BoundField HeaderText="商品名称" DataField="ProductName" />
      <asp:BoundField HeaderText="商家编码" DataField="SKU" />
      <asp:BoundField HeaderText="一口价" DataField="SalePrice" DataFormatString="{0:F2}" />
      <asp:BoundField HeaderText="库存" DataField="Stock" />
      <asp:TemplateField HeaderText="推荐">
        <ItemTemplate>
          <asp:LinkButton ID="lkbRecommended" runat="server" CommandName="Recommended" Text='<%# Convert.ToBoolean(Eval("Recommended")) ? "取消推荐" : "推荐" %>' />
          <asp:LinkButton ID="lkbHotsale" runat="server" CommandName="Hotsale" Text='<%# Convert.ToBoolean(Eval("Hotsale")) ? "取消热卖" : "热卖" %>' />
          <asp:LinkButton ID="lkbSpecialOffer" runat="server" CommandName="SpecialOffer" Text='<%# Convert.ToBoolean(Eval("SpecialOffer")) ? "取消特价" : "特价" %>' />
          <asp:LinkButton ID="lkbLatest" runat="server" CommandName="Latest" Text='<%# Convert.ToBoolean(Eval("Latest")) ? "取消新品" : "新品" %>' />
        </ItemTemplate>
      </asp:TemplateField>
      <Lanvoza:ProductEditColumn HeaderText="编辑" />
      <asp:TemplateField HeaderText="卡号">
        <ItemTemplate><asp:HyperLink ID="hlinkDigitInventory" runat="server" Text="卡号库存" Visible='<%# Eval("ProductType", "{0}") == "5" %>' NavigateUrl='<%# "/admin/product/DigitInventoryItem.aspx?productId=" + Eval("ProductId") %>' /></ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </Lanvoza:CustomGridView>
  <p>
    <asp:Button ID="btnOffShelf" runat="server" Text="下架" />
    <asp:Button ID="btnDelete" runat="server" Text="删除" />
  </p>
  <UI:Pager ID="pager" runat="server" />
</div>
