<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Backstage" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<div class="addorder">
  <h2>代客下单</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>会员名：<asp:TextBox ID="txtUserName" runat="server" /> 订单类型：<Backstage:OrderTypeRadioButtonList ID="radlOrderTypes" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal" /></p>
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
  <asp:GridView ID="grdSelectProduct" runat="server" AutoGenerateColumns="false" DataKeyNames="ProductId" EmptyDataText="没有找到符合条件的商品">
    <Columns>
      <asp:TemplateField><ItemTemplate><Lanvoza:GroupRadioButton ID="radioButton" runat="server" GroupName="selectProduct" /></ItemTemplate></asp:TemplateField>
      <asp:BoundField HeaderText="商品名称" DataField="ProductName" />
      <asp:BoundField HeaderText="商家编码" DataField="SKU" />
      <asp:BoundField HeaderText="一口价" DataField="SalePrice" DataFormatString="{0:F2}" />
    </Columns>
  </asp:GridView>
  <p><Lanvoza:CurrentPage ID="currentPage" runat="server" /></p>
  <UI:Pager ID="pager" runat="server" />
  <p><asp:Button ID="btnSelectProduct" runat="server" Text="选择商品" /></p>
  <table>
    <tr><td>商品编号：</td><td><asp:Literal ID="litProductId" runat="server" /></td></tr>
    <tr><td>商品名称：</td><td><asp:Literal ID="litProductName" runat="server" /></td></tr>
    <tr><td>商家编码：</td><td><asp:Literal ID="litSku" runat="server" /></td></tr>
    <tr><td>价格：</td><td><asp:RadioButton ID="radioMarketPrice" runat="server" GroupName="price" Text="市场价" /> <asp:Literal ID="litMarketPrice" runat="server" />
      <asp:RadioButton ID="radioSalePrice" runat="server" GroupName="price" Text="一口价" Checked="true" /> <asp:Literal ID="litSalePrice" runat="server" />
      <asp:RadioButton ID="radioSalf" runat="server" GroupName="price" Text="自定义" /> <asp:TextBox ID="txtPrice" runat="server" /></td></tr>
    <tr><td>商品选项：</td><td><Lanvoza:ProductOptionSelector ID="optionSelector" runat="server" /></td></tr>
    <tr><td>数量：</td><td><asp:TextBox ID="txtQuantity" runat="server" Text="1" /></td></tr>
  </table>
  <p><asp:Button ID="btnAddToOrder" runat="server" Text="加入订单" Visible="false" /></p>
  <Lanvoza:CustomGridView ID="grdProducts" runat="server" AutoGenerateColumns="false" EmptyDataText="订单中还没有商品">
    <Columns>
      <asp:BoundField HeaderText="商品名称" DataField="Name" />
      <asp:BoundField HeaderText="商家编码" DataField="SKU" />
      <asp:BoundField HeaderText="单价" DataField="AdjustedPrice" DataFormatString="{0:F2}" />
      <asp:BoundField HeaderText="数量" DataField="Quantity" />
      <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </Lanvoza:CustomGridView>
  <p><asp:Literal ID="litDiscountName" runat="server" /> <asp:Literal ID="litDiscountValue" runat="server" /> 合计：<asp:Literal ID="lblTotalMoney" runat="server" /></p>
  <p><asp:Button ID="btnCreateOrder" runat="server" Text="下一步" /></p>
</div>
