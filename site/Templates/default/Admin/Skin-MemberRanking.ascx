<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="memberranking">
  <h2>会员消费排行</h2>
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
      <asp:BoundField HeaderText="会员" DataField="UserName" />
      <asp:BoundField HeaderText="订单数" DataField="OrderCount" />
      <asp:BoundField HeaderText="消费金额" DataField="SaleTotals" DataFormatString="{0:F2}" />
    </Columns>
  </Lanvoza:CustomGridView>
  <UI:Pager ID="pager" runat="server" />
</div>
