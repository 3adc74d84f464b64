<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="salelist">
  <h2>销售明细</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>
    下单时间：<Lanvoza:WebCalendar ID="calendarStart" runat="server" /> 至 <Lanvoza:WebCalendar ID="calendarEnd" runat="server" />
    每页显示：<Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" />
    <asp:Button ID="btnQuery" runat="server" Text="查询" /> <asp:Button ID="btnCreateReport" runat="server" Text="生成报表" />
  </p>
  <Lanvoza:CustomGridView ID="grdOrderLineItem" runat="server" AutoGenerateColumns="false" EmptyDataText="没有销售记录">
    <Columns>
      <asp:BoundField HeaderText="订单号" DataField="OrderId" />
      <asp:BoundField HeaderText="下单时间" DataField="OrderDate" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
      <asp:BoundField HeaderText="会员" DataField="UserName" />
      <asp:BoundField HeaderText="商品" DataField="ItemDescription" />
      <asp:BoundField HeaderText="货号" DataField="SKU" />
      <asp:BoundField HeaderText="数量" DataField="Quantity" />
      <asp:BoundField HeaderText="单价" DataField="ItemAdjustedPrice" DataFormatString="{0:F2}" />
      <asp:BoundField HeaderText="小计" DataField="ItemTotal" DataFormatString="{0:F2}" />
    </Columns>
  </Lanvoza:CustomGridView>
  <UI:Pager ID="pager" runat="server" />
</div>
