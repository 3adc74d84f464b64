<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="balancedrawrequeststatistics">
  <h2>提现统计</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>
    申请时间：<Lanvoza:WebCalendar ID="calendarStart" runat="server" /> 至 <Lanvoza:WebCalendar ID="calendarEnd" runat="server" />
    <asp:Button ID="btnQueryBalanceDrawRequest" runat="server" Text="查询" /> <asp:Button ID="btnCreateReport" runat="server" Text="生成报表" />
  </p>
  <Lanvoza:CustomGridView ID="grdBalanceDrawRequest" runat="server" AutoGenerateColumns="false" DataKeyNames="JournalNumber" EmptyDataText="没有提现记录">
    <Columns>
      <asp:BoundField HeaderText="流水号" DataField="JournalNumber" />
      <asp:BoundField HeaderText="申请人" DataField="Applicant" />
      <asp:BoundField HeaderText="金额" DataField="Amount" DataFormatString="{0:F2}" />
      <asp:BoundField HeaderText="申请时间" DataField="RequestTime" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
      <asp:BoundField HeaderText="状态" DataField="RequestStatus" />
    </Columns>
  </Lanvoza:CustomGridView>
  <UI:Pager ID="pager" runat="server" />
  <UI:Dialog ID="dialogMessage" runat="server" Title="按会员查询">
    <Content>
      会员名：<input type="text" id="txtUserName" runat="server" />
      <UI:CallBack ID="CB_cbGrdBalanceDrawRequestList" runat="server">
        <Content>
          <UI:Grid ID="cbGrdBalanceDrawRequestList" runat="server" AutoGenerateColumns="false">
            <Columns>
              <asp:BoundField HeaderText="申请人" DataField="Applicant" />
              <asp:BoundField HeaderText="金额" DataField="Amount" DataFormatString="{0:F2}" />
              <asp:BoundField HeaderText="申请时间" DataField="RequestTime" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
            </Columns>
          </UI:Grid>
        </Content>
      </UI:CallBack>
      <UI:CallBack ID="PagerCallBack" runat="server"><Content><UI:Pager ID="cbpager" runat="server" /></Content></UI:CallBack>
    </Content>
  </UI:Dialog>
</div>
