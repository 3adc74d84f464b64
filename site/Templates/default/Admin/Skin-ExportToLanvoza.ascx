<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="exporttolanvoza">
  <h2>导出为Lanvoza数据包</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>
    商品名称：<asp:TextBox ID="txtSearchText" runat="server" />
    商家编码：<asp:TextBox ID="txtSKU" runat="server" />
    <Lanvoza:ProductCategoriesDropDownList ID="dropCategories" runat="server" />
    <Lanvoza:BrandCategoriesDropDownList ID="dropBrandCategories" runat="server" />
    <Lanvoza:SupplierDropDownList ID="dropSuppliers" runat="server" />
    每页显示：<Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" />
    <asp:CheckBox ID="chkOnSales" runat="server" Text="出售中" />
    <asp:CheckBox ID="chkUnSales" runat="server" Text="仓库中" />
    <asp:Button ID="btnSearch" runat="server" Text="查询" />
  </p>
  <asp:GridView ID="grdExportProducts" runat="server" AutoGenerateColumns="false" DataKeyNames="ProductId" EmptyDataText="没有符合条件的商品">
    <Columns>
      <asp:BoundField HeaderText="商品名称" DataField="ProductName" />
      <asp:BoundField HeaderText="商家编码" DataField="SKU" />
      <asp:BoundField HeaderText="一口价" DataField="SalePrice" DataFormatString="{0:F2}" />
      <asp:BoundField HeaderText="库存" DataField="Stock" />
      <asp:TemplateField HeaderText="操作"><ItemTemplate><asp:LinkButton ID="lkbRemove" runat="server" CommandName="Remove" Text="不导出" /></ItemTemplate></asp:TemplateField>
    </Columns>
  </asp:GridView>
  <UI:Pager ID="pager" runat="server" />
  <table>
    <tr><td>导出商品数：</td><td><asp:Literal ID="litExportQuantity" runat="server" /></td></tr>
    <tr><td>导出版本：</td><td><asp:DropDownList ID="dropExportVersions" runat="server" /></td></tr>
    <tr><td>导出成本价：</td><td><asp:CheckBox ID="chkExportCostPrice" runat="server" /></td></tr>
    <tr><td>导出库存：</td><td><asp:CheckBox ID="chkExportStock" runat="server" /></td></tr>
    <tr><td>导出图片：</td><td><asp:CheckBox ID="chkExportImages" runat="server" /></td></tr>
  </table>
  <p><asp:Button ID="btnExport" runat="server" Text="导出" /></p>
</div>
