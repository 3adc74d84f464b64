<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="noproductcheck">
  <h2>未检查的商品</h2>
  <Lanvoza:CustomGridView ID="grdNoProductCheckList" runat="server" AutoGenerateColumns="false" DataKeyNames="ProductId" EmptyDataText="没有未检查的商品">
    <Columns>
      <asp:BoundField HeaderText="商品名称" DataField="ProductName" HtmlEncode="false" />
      <asp:BoundField HeaderText="商家编码" DataField="SKU" />
      <asp:BoundField HeaderText="一口价" DataField="SalePrice" DataFormatString="{0:F2}" />
      <asp:BoundField HeaderText="库存" DataField="Stock" />
      <asp:HyperLinkField HeaderText="操作" Text="编辑" DataNavigateUrlFields="ProductId" DataNavigateUrlFormatString="/admin/product/EditProduct.aspx?productId={0}" />
    </Columns>
  </Lanvoza:CustomGridView>
</div>
