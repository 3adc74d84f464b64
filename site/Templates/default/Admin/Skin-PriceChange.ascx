<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="pricechange">
  <h2>商品调价</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <table>
    <tr><td>商品分类：</td><td><Lanvoza:ProductCategoriesDropDownList ID="dropCategories" runat="server" /></td></tr>
    <tr><td>市场价：</td><td><Lanvoza:PriceTypeDropDownList ID="dropMarketPriceType" runat="server" /> <Lanvoza:PriceOperationsDownList ID="dropMarketPriceOperate" runat="server" /> <asp:TextBox ID="txtMarketPrice" runat="server" /></td></tr>
    <tr><td>一口价：</td><td><Lanvoza:PriceTypeDropDownList ID="dropSalePriceType" runat="server" /> <Lanvoza:PriceOperationsDownList ID="dropSalePriceOperate" runat="server" /> <asp:TextBox ID="txtSalePrice" runat="server" /></td></tr>
    <tr><td>成本价：</td><td><Lanvoza:PriceTypeDropDownList ID="dropCostPriceType" runat="server" /> <Lanvoza:PriceOperationsDownList ID="dropCostPriceOperate" runat="server" /> <asp:TextBox ID="txtCostPrice" runat="server" /></td></tr>
    <tr><td>备注：</td><td><asp:TextBox ID="txtRemark" runat="server" TextMode="MultiLine" /></td></tr>
  </table>
  <p><asp:Button ID="btnPriceSet" runat="server" Text="调价" /></p>
  <h3>调价记录</h3>
  <p>
    从 <Lanvoza:WebCalendar ID="calendarStartDate" runat="server" /> 到 <Lanvoza:WebCalendar ID="calendarEndDate" runat="server" />
    每页显示：<Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" />
    <asp:Button ID="btnSearch" runat="server" Text="查询" />
  </p>
  <Lanvoza:CustomGridView ID="grdGroupList" runat="server" AutoGenerateColumns="false" EmptyDataText="还没有调价记录">
    <Columns>
      <asp:BoundField HeaderText="调价时间" DataField="OperateDate" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
      <asp:BoundField HeaderText="调价内容" DataField="PriceRemark" HtmlEncode="false" />
      <asp:BoundField HeaderText="备注" DataField="Remark" HtmlEncode="false" />
    </Columns>
  </Lanvoza:CustomGridView>
  <UI:Pager ID="pager" runat="server" />
</div>
