<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Backstage" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<%@ Register TagPrefix="ajaxToolkit" Namespace="AjaxControlToolkit" Assembly="AjaxControlToolkit" %>
<div class="saletotalstatistics">
  <h2>销售总额统计</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <ajaxToolkit:TabContainer ID="tabContainerSaleTotalControl" runat="server">
    <ajaxToolkit:TabPanel ID="tabpanelMonthSaleTotal" runat="server" HeaderText="按月统计">
      <ContentTemplate>
        <p>年份：<Lanvoza:YearDropDownList ID="dropMonthForYaer" runat="server" /> <Backstage:SaleStatisticsTypeRadioButtonList ID="radioMonthForSaleType" runat="server" /> <asp:Button ID="btnQueryMonthSaleTotal" runat="server" Text="查询" /></p>
        <asp:GridView ID="grdMonthSaleTotalStatistics" runat="server" AutoGenerateColumns="false" EmptyDataText="没有销售数据">
          <Columns>
            <asp:BoundField HeaderText="时间" DataField="Date" />
            <asp:BoundField HeaderText="销售额" DataField="SaleTotal" DataFormatString="{0:F2}" />
            <asp:BoundField HeaderText="销售额" DataField="SaleTotal" DataFormatString="{0:F2}" />
            <asp:BoundField HeaderText="比例(%)" DataField="Percentage" DataFormatString="{0:F2}" />
          </Columns>
        </asp:GridView>
        <p><asp:Label ID="lblMonthAllTotal" runat="server" Text="全年合计：" /><asp:Literal ID="litMonthAllTotal" runat="server" /> <asp:Label ID="lblMonthMaxTotal" runat="server" Text="最高：" /><asp:Literal ID="litMonthMaxTotal" runat="server" /></p>
      </ContentTemplate>
    </ajaxToolkit:TabPanel>
    <ajaxToolkit:TabPanel ID="tabpanelDaySaleTotal" runat="server" HeaderText="按日统计">
      <ContentTemplate>
        <p>年份：<Lanvoza:YearDropDownList ID="dropDayForYear" runat="server" /> 月份：<Lanvoza:MonthDropDownList ID="dropMoth" runat="server" /> <Backstage:SaleStatisticsTypeRadioButtonList ID="radioDayForSaleType" runat="server" /> <asp:Button ID="btnQueryDaySaleTotal" runat="server" Text="查询" /></p>
        <asp:GridView ID="grdDaySaleTotalStatistics" runat="server" AutoGenerateColumns="false" EmptyDataText="没有销售数据">
          <Columns>
            <asp:BoundField HeaderText="时间" DataField="Date" />
            <asp:BoundField HeaderText="销售额" DataField="SaleTotal" DataFormatString="{0:F2}" />
            <asp:BoundField HeaderText="销售额" DataField="SaleTotal" DataFormatString="{0:F2}" />
            <asp:BoundField HeaderText="比例(%)" DataField="Percentage" DataFormatString="{0:F2}" />
          </Columns>
        </asp:GridView>
        <p><asp:Label ID="lblDayAllTotal" runat="server" Text="全月合计：" /><asp:Literal ID="litDayAllTotal" runat="server" /> <asp:Label ID="lblDayMaxTotal" runat="server" Text="最高：" /><asp:Literal ID="litDayMaxTotal" runat="server" /></p>
      </ContentTemplate>
    </ajaxToolkit:TabPanel>
  </ajaxToolkit:TabContainer>
</div>
