<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="balancefreezedetails">
  <h2>冻结明细 <asp:Literal ID="litUser" runat="server" /></h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>
    会员名：<asp:TextBox ID="txtUserName" runat="server" />
    时间：<Lanvoza:WebCalendar ID="calendarStart" runat="server" /> 至 <Lanvoza:WebCalendar ID="calendarEnd" runat="server" />
    <asp:Button ID="btnQueryBalanceFreeze" runat="server" Text="查询" />
  </p>
  <Lanvoza:CustomGridView ID="grdBalanceFreezeDetails" runat="server" AutoGenerateColumns="false" DataKeyNames="JournalNumber" EmptyDataText="没有冻结明细">
    <Columns>
      <asp:BoundField HeaderText="流水号" DataField="JournalNumber" />
      <asp:BoundField HeaderText="时间" DataField="FreezeTime" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
      <asp:BoundField HeaderText="金额" DataField="Amount" DataFormatString="{0:F2}" />
      <asp:TemplateField HeaderText="类型"><ItemTemplate><%# (Lanvoza.Common.FreezeTypes)Convert.ToInt32(Eval("FreezeType")) == Lanvoza.Common.FreezeTypes.GroupPurchase ? "团购定金" : "提现" %></ItemTemplate></asp:TemplateField>
      <asp:BoundField HeaderText="备注" DataField="Remark" />
    </Columns>
  </Lanvoza:CustomGridView>
  <UI:Pager ID="pager" runat="server" />
</div>
