<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="saletargetanalyse">
  <h2>销售指标分析</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <h3>订单平均金额</h3>
  <Lanvoza:CustomGridView ID="grdOrderAvPrice" runat="server" AutoGenerateColumns="false">
    <Columns>
      <asp:BoundField HeaderText="付款订单数" DataField="PayOrderNumb" />
      <asp:BoundField HeaderText="销售总额" DataField="SaleTotal" DataFormatString="{0:F2}" />
      <asp:BoundField HeaderText="订单平均金额" DataField="AvgOrderPrice" DataFormatString="{0:F2}" />
    </Columns>
  </Lanvoza:CustomGridView>
  <h3>订单转化率</h3>
  <Lanvoza:CustomGridView ID="grdOrderTranslatePercentage" runat="server" AutoGenerateColumns="false">
    <Columns>
      <asp:BoundField HeaderText="访问次数" DataField="VistiCounts" />
      <asp:BoundField HeaderText="订单数" DataField="OrderNumb" />
      <asp:BoundField HeaderText="订单转化率(%)" DataField="OrderPercentage" DataFormatString="{0:F2}" />
    </Columns>
  </Lanvoza:CustomGridView>
  <h3>付款率</h3>
  <Lanvoza:CustomGridView ID="grdUserOrderAvNumb" runat="server" AutoGenerateColumns="false">
    <Columns>
      <asp:BoundField HeaderText="订单数" DataField="OrderNumb" />
      <asp:BoundField HeaderText="付款订单数" DataField="PayOrderNumb" />
      <asp:BoundField HeaderText="付款率(%)" DataField="PayPercentage" DataFormatString="{0:F2}" />
    </Columns>
  </Lanvoza:CustomGridView>
  <h3>访问与销售</h3>
  <Lanvoza:CustomGridView ID="grdVisitOrderAvPrice" runat="server" AutoGenerateColumns="false">
    <Columns>
      <asp:BoundField HeaderText="访问次数" DataField="VistiCounts" />
      <asp:BoundField HeaderText="销售总额" DataField="SaleTotal" DataFormatString="{0:F2}" />
    </Columns>
  </Lanvoza:CustomGridView>
  <h3>订单与付款</h3>
  <Lanvoza:CustomGridView ID="grdUserOrderPercentage" runat="server" AutoGenerateColumns="false">
    <Columns>
      <asp:BoundField HeaderText="订单数" DataField="OrderNumb" />
      <asp:BoundField HeaderText="付款订单数" DataField="PayOrderNumb" />
    </Columns>
  </Lanvoza:CustomGridView>
</div>
