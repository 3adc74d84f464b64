<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="balancedetails">
  <h2>预付款明细 <asp:Literal ID="litUser" runat="server" /></h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>
    会员名：<asp:TextBox ID="txtUserName" runat="server" />
    交易时间：<Lanvoza:WebCalendar ID="calendarStart" runat="server" /> 至 <Lanvoza:WebCalendar ID="calendarEnd" runat="server" />
    交易类型：<Lanvoza:TradeTypeDropDownList ID="dropTradeType" runat="server" />
    <asp:Button ID="btnQueryBalanceDetails" runat="server" Text="查询" />
  </p>
  <Lanvoza:CustomGridView ID="grdBalanceDetails" runat="server" AutoGenerateColumns="false" DataKeyNames="JournalNumber" EmptyDataText="没有预付款明细">
    <Columns>
      <asp:BoundField HeaderText="流水号" DataField="JournalNumber" />
      <asp:BoundField HeaderText="交易时间" DataField="TradeDate" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
      <asp:TemplateField HeaderText="交易类型"><ItemTemplate><%# HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_Text" + Eval("TradeType")) %></ItemTemplate></asp:TemplateField>
      <asp:BoundField HeaderText="收入" DataField="Income" DataFormatString="{0:F2}" />
      <asp:BoundField HeaderText="支出" DataField="Expenses" DataFormatString="{0:F2}" />
      <asp:BoundField HeaderText="余额" DataField="Balance" DataFormatString="{0:F2}" />
      <asp:BoundField HeaderText="备注" DataField="Remark" />
    </Columns>
  </Lanvoza:CustomGridView>
  <UI:Pager ID="pager" runat="server" />
</div>
