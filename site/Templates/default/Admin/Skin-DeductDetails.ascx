<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="deductdetails">
  <h2>扣点记录 <asp:Literal ID="litUser" runat="server" /></h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>
    时间：<Lanvoza:WebCalendar ID="calendarStart" runat="server" /> 至 <Lanvoza:WebCalendar ID="calendarEnd" runat="server" />
    <asp:Button ID="btnQueryDeductDetails" runat="server" Text="查询" />
  </p>
  <Lanvoza:CustomGridView ID="grdDeductDetails" runat="server" AutoGenerateColumns="false" DataKeyNames="DeductId" EmptyDataText="没有扣点记录">
    <Columns>
      <asp:BoundField HeaderText="时间" DataField="DeductDate" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
      <asp:BoundField HeaderText="订单号" DataField="OrderId" />
      <asp:BoundField HeaderText="提成金额" DataField="DeductValues" DataFormatString="{0:F2}" />
    </Columns>
  </Lanvoza:CustomGridView>
  <UI:Pager ID="pager" runat="server" />
</div>
