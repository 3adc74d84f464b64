<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="userstatistics">
  <h2>会员统计</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <UI:TabStrip ID="tabs" runat="server">
    <Tabs>
      <UI:TabStripTab runat="server" Title="会员地区分布">
        <Lanvoza:CustomGridView ID="grdUserStatistics" runat="server" AutoGenerateColumns="false" DataKeyNames="RegionId" EmptyDataText="没有统计数据">
          <Columns>
            <asp:TemplateField HeaderText="地区">
              <ItemTemplate><asp:Label ID="lblReionName" runat="server" Text='<%# Eval("RegionName") %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField HeaderText="会员数" DataField="Usercounts" />
            <asp:BoundField HeaderText="会员总数" DataField="AllUserCounts" />
          </Columns>
        </Lanvoza:CustomGridView>
        <UI:Pager ID="pager" runat="server" />
      </UI:TabStripTab>
      <UI:TabStripTab runat="server" Title="最近七天新增会员">
        <img ID="imgChartOfSevenDay" runat="server" alt="最近七天新增会员" />
      </UI:TabStripTab>
      <UI:TabStripTab runat="server" Title="按月新增会员">
        <p><Lanvoza:YearDropDownList ID="drpYearOfMonth" runat="server" /> <Lanvoza:MonthDropDownList ID="drpMonthOfMonth" runat="server" />
          <asp:Button ID="btnOfMonth" runat="server" Text="查询" /> <asp:Literal ID="litlOfMonth" runat="server" /></p>
        <img ID="imgChartOfMonth" runat="server" alt="按月新增会员" />
      </UI:TabStripTab>
      <UI:TabStripTab runat="server" Title="按年新增会员">
        <p><Lanvoza:YearDropDownList ID="drpYearOfYear" runat="server" /> <asp:Button ID="btnOfYear" runat="server" Text="查询" /> <asp:Literal ID="litlOfYear" runat="server" /></p>
        <img ID="imgChartOfYear" runat="server" alt="按年新增会员" />
      </UI:TabStripTab>
    </Tabs>
  </UI:TabStrip>
</div>
