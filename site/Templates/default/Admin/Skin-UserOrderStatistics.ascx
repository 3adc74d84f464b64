<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="userorderstatistics">
  <h2>会员订单统计</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>
    会员名：<asp:TextBox ID="txtUserName" runat="server" />
    收货人：<asp:TextBox ID="txtShopTo" runat="server" />
    推荐人：<asp:TextBox ID="txtReferral" runat="server" />
    上级代理：<asp:TextBox ID="txtParent" runat="server" />
    订单号：<asp:TextBox ID="txtOrderId" runat="server" />
    下单时间：<Lanvoza:WebCalendar ID="calendarStartDate" runat="server" /> 至 <Lanvoza:WebCalendar ID="calendarEndDate" runat="server" />
    每页显示：<Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" />
    <asp:Button ID="btnSearchButton" runat="server" Text="查询" /> <asp:Button ID="btnCreateReport" runat="server" Text="生成报表" />
  </p>
  <Lanvoza:CustomGridView ID="grdUserOrderStatistics" runat="server" AutoGenerateColumns="false" EmptyDataText="没有订单">
    <Columns>
      <asp:BoundField HeaderText="订单号" DataField="OrderId" />
      <asp:BoundField HeaderText="下单时间" DataField="OrderDate" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
      <asp:BoundField HeaderText="会员" DataField="UserName" />
      <asp:BoundField HeaderText="收货人" DataField="ShipTo" />
      <asp:BoundField HeaderText="订单金额" DataField="OrderTotal" DataFormatString="{0:F2}" />
      <asp:BoundField HeaderText="利润" DataField="OrderProfit" DataFormatString="{0:F2}" />
    </Columns>
  </Lanvoza:CustomGridView>
  <p><asp:Label ID="lblPageCount" runat="server" /></p>
  <p><asp:Label ID="lblSearchCount" runat="server" /></p>
  <UI:Pager ID="pager" runat="server" />
</div>
