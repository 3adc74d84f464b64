<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Backstage" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<div class="setproducttempletprice">
  <h2>模板价格：<asp:Label ID="lblPriceTemplet" runat="server" /></h2>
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
  <Lanvoza:CustomGridView ID="grdSetProductTempletPrice" runat="server" AutoGenerateColumns="false" DataKeyNames="ProductId" EmptyDataText="没有找到符合条件的商品">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="商品名称" DataField="ProductName" />
      <asp:BoundField HeaderText="商家编码" DataField="SKU" />
      <asp:BoundField HeaderText="一口价" DataField="SalePrice" DataFormatString="{0:F2}" />
      <asp:TemplateField HeaderText="模板价格"><ItemTemplate><asp:TextBox ID="txtTempletPrice" runat="server" Text='<%# Eval("TempletPrice", "{0:F2}") %>' /></ItemTemplate></asp:TemplateField>
    </Columns>
  </Lanvoza:CustomGridView>
  <p><asp:Button ID="btnSetProductTempletPrice" runat="server" Text="保存选中商品的模板价格" /> <Lanvoza:CurrentPage ID="currentPage" runat="server" /></p>
  <UI:Pager ID="pager" runat="server" />
</div>
