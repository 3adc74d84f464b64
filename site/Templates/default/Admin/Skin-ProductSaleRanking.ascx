<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="productsaleranking">
  <h2>商品销售排行</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:SaleStatisticsSearch ID="saleStatistics" runat="server">
    <SkinTemplate>
      <p>
        商品名称：<asp:TextBox ID="txtProductName" runat="server" />
        时间：<Lanvoza:WebCalendar ID="calendarStartDate" runat="server" /> 至 <Lanvoza:WebCalendar ID="calendarEndDate" runat="server" />
        每页显示：<Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" />
        <asp:Button ID="btnSearchButton" runat="server" Text="查询" /> <asp:Button ID="btnCreateReport" runat="server" Text="生成报表" />
      </p>
    </SkinTemplate>
  </Lanvoza:SaleStatisticsSearch>
  <Lanvoza:CustomGridView ID="grdProductSaleStatistics" runat="server" AutoGenerateColumns="false" EmptyDataText="没有统计数据">
    <Columns>
      <asp:BoundField HeaderText="商品" DataField="ProductName" />
      <asp:BoundField HeaderText="销售件数" DataField="ProductSaleCounts" />
      <asp:BoundField HeaderText="销售额" DataField="ProductSaleTotals" DataFormatString="{0:F2}" />
      <asp:BoundField HeaderText="利润" DataField="ProductProfitsTotals" DataFormatString="{0:F2}" />
    </Columns>
  </Lanvoza:CustomGridView>
  <UI:Pager ID="pager" runat="server" />
</div>
