<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="quantitydiscountproduct">
  <h2>批发促销的商品</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p><asp:Literal ID="lblCurrentPromote" runat="server" /></p>
  <asp:GridView ID="grdPromoteSales" runat="server" AutoGenerateColumns="false" DataKeyNames="ProductId" EmptyDataText="还没有参与活动的商品">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="商品名称" DataField="ProductName" />
      <asp:BoundField HeaderText="一口价" DataField="SalePrice" DataFormatString="{0:F2}" />
    </Columns>
  </asp:GridView>
  <p><Lanvoza:ImageLinkButton ID="lbtnDeleteCheck" runat="server" Text="删除选中商品" /></p>
  <table id="tableTypes" runat="server">
    <tr><td>商品类型：<Hi:PromoteSaleProductTypeRadioButtonList ID="radioProductType" runat="server" RepeatLayout="Flow" /> <asp:Button ID="btnChangePromoteSaleProductType" runat="server" Text="修改" /></td></tr>
  </table>
  <h3>添加商品</h3>
  <p>
    商品名称：<asp:TextBox ID="txtSearchText" runat="server" />
    商品分类：<Lanvoza:ProductCategoriesDropDownList ID="dropCategories" runat="server" />
    <asp:Button ID="btnSearch" runat="server" Text="查询" />
  </p>
  <Lanvoza:CustomGridView ID="grdProducts" runat="server" AutoGenerateColumns="false" DataKeyNames="ProductId" EmptyDataText="没有找到商品">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="商品名称" DataField="ProductName" />
      <asp:BoundField HeaderText="一口价" DataField="SalePrice" DataFormatString="{0:F2}" />
    </Columns>
  </Lanvoza:CustomGridView>
  <p><Lanvoza:CurrentPage ID="currentPage" runat="server" /></p>
  <UI:Pager ID="pager" runat="server" />
  <p><asp:Button ID="btnAddProduct" runat="server" Text="添加选中商品" /></p>
</div>
