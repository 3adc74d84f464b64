<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Backstage" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<div class="selectproductfororder">
  <h2>选择商品</h2>
  <Backstage:ProductSearch ID="productSearch" runat="server">
    <SkinTemplate>
      <p>
        商品名称：<asp:TextBox ID="txtSearchText" runat="server" />
        商家编码：<asp:TextBox ID="txtSKU" runat="server" />
        <Lanvoza:ProductCategoriesDropDownList ID="dropCategories" runat="server" />
        <asp:Button ID="btnSearch" runat="server" Text="查询" />
      </p>
    </SkinTemplate>
  </Backstage:ProductSearch>
  <asp:GridView ID="grdProduct" runat="server" AutoGenerateColumns="false" DataKeyNames="ProductId" EmptyDataText="没有找到符合条件的商品">
    <Columns>
      <asp:TemplateField><ItemTemplate><Lanvoza:GroupRadioButton ID="radioButton" runat="server" GroupName="selectProduct" /></ItemTemplate></asp:TemplateField>
      <asp:BoundField HeaderText="商品名称" DataField="ProductName" />
      <asp:BoundField HeaderText="商家编码" DataField="SKU" />
      <asp:BoundField HeaderText="一口价" DataField="SalePrice" DataFormatString="{0:F2}" />
    </Columns>
  </asp:GridView>
  <p><Lanvoza:CurrentPage ID="currentPage" runat="server" /></p>
  <UI:Pager ID="pager" runat="server" />
  <p><asp:Button ID="btnOk" runat="server" Text="确定" /></p>
</div>
