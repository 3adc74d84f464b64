<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="setproductmemberprice">
  <h2>会员等级价格：<asp:Label ID="lblMemberRank" runat="server" /></h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>
    默认价格：<Lanvoza:PriceTypeDropDownList ID="dropPriceType" runat="server" />
    <Lanvoza:PriceOperationsDownList ID="dropPriceOperateions" runat="server" />
    <asp:TextBox ID="txtValue" runat="server" />
    分类：<Lanvoza:ProductCategoriesDropDownList ID="dropCategoriesSet" runat="server" />
    <asp:Button ID="btnSaveRank" runat="server" Text="保存等级价格" />
  </p>
  <Lanvoza:ProductSearch ID="productSearch" runat="server">
    <SkinTemplate>
      <p>
        商品名称：<asp:TextBox ID="txtSearchText" runat="server" />
        商家编码：<asp:TextBox ID="txtSKU" runat="server" />
        <Lanvoza:ProductCategoriesDropDownList ID="dropCategories" runat="server" />
        每页显示：<Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" />
        <asp:Button ID="btnSearch" runat="server" Text="查询" />
      </p>
    </SkinTemplate>
  </Lanvoza:ProductSearch>
  <Lanvoza:CustomGridView ID="grdProduct" runat="server" AutoGenerateColumns="false" DataKeyNames="ProductId" EmptyDataText="没有找到符合条件的商品">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="商品名称" DataField="ProductName" />
      <asp:BoundField HeaderText="商家编码" DataField="SKU" />
      <asp:BoundField HeaderText="一口价" DataField="SalePrice" DataFormatString="{0:F2}" />
      <asp:TemplateField HeaderText="等级价格"><ItemTemplate><asp:TextBox ID="txtPrice" runat="server" Text='<%# Eval("RankPrice", "{0:F2}") %>' /></ItemTemplate></asp:TemplateField>
    </Columns>
  </Lanvoza:CustomGridView>
  <p><asp:Button ID="btnOk" runat="server" Text="保存选中商品的价格" /></p>
  <UI:Pager ID="pager" runat="server" />
</div>
