<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="balancedrawrequest">
  <h2>提现申请 <asp:Literal ID="litUser" runat="server" /></h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>
    会员名：<asp:TextBox ID="txtUserName" runat="server" />
    申请时间：<Lanvoza:WebCalendar ID="calendarStart" runat="server" /> 至 <Lanvoza:WebCalendar ID="calendarEnd" runat="server" />
    状态：<Lanvoza:BalanceDrawRequestStatusDropDownList ID="dropBanlanceDrawRequestStatus" runat="server" />
    <asp:Button ID="btnQueryBalanceDrawRequest" runat="server" Text="查询" />
  </p>
  <Lanvoza:CustomGridView ID="grdBalanceDrawRequest" runat="server" AutoGenerateColumns="false" DataKeyNames="JournalNumber" EmptyDataText="没有提现申请">
    <Columns>
      <asp:BoundField HeaderText="流水号" DataField="JournalNumber" />
      <asp:BoundField HeaderText="申请人" DataField="UserName" />
      <asp:BoundField HeaderText="金额" DataField="Amount" DataFormatString="{0:F2}" />
      <asp:BoundField HeaderText="申请时间" DataField="RequestTime" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
      <asp:TemplateField HeaderText="状态"><ItemTemplate><%# HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_Text" + Eval("RequestStatus")) %></ItemTemplate></asp:TemplateField>
      <asp:BoundField HeaderText="备注" DataField="Remark" />
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate>
          <asp:Button ID="btnReCharge" runat="server" CommandName="UnLineReCharge" Text="线下已付款" />
          <asp:Button ID="btnRefuse" runat="server" CommandName="RefuseRequest" Text="拒绝" />
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </Lanvoza:CustomGridView>
  <UI:Pager ID="pager" runat="server" />
</div>
