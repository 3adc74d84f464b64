<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management.Ajax" Assembly="Lanvoza.Web.Management" %>
<div class="adminsummary">
  <h2>待处理事务</h2>
  <ul>
    <li>待发货订单：<Lanvoza:ClassShowOnDataLitl ID="orderNumbWaitConsignment" runat="server" CssClass="colorRed" /></li>
    <li>申请退款订单：<Lanvoza:ClassShowOnDataLitl ID="orderNumbApplyRefund" runat="server" CssClass="colorRed" /></li>
    <li>待处理提现申请：<Lanvoza:ClassShowOnDataLitl ID="applyRequestWaitDispose" runat="server" CssClass="colorRed" /></li>
    <li>库存报警商品：<Lanvoza:ClassShowOnDataLitl ID="productNumStokWarning" runat="server" CssClass="colorRed" /></li>
    <li>待回复留言：<Lanvoza:ClassShowOnDataLitl ID="leaveComments" runat="server" CssClass="colorRed" /></li>
    <li>待回复咨询：<Lanvoza:ClassShowOnDataLitl ID="productConsultations" runat="server" CssClass="colorRed" /></li>
    <li>未读站内信：<Lanvoza:ClassShowOnDataLitl ID="messages" runat="server" CssClass="colorRed" /></li>
    <li>订单留言：<Lanvoza:ClassShowOnDataLitl ID="orderLeaveWords" runat="server" CssClass="colorRed" /></li>
  </ul>
  <h2>今日</h2>
  <ul>
    <li>订单数：<Lanvoza:ClassShowOnDataLitl ID="orderNumbToday" runat="server" /></li>
    <li>订单金额：<Lanvoza:ClassShowOnDataLitl ID="orderPriceToday" runat="server" /></li>
    <li>订单毛利润：<Lanvoza:ClassShowOnDataLitl ID="orderProfitToday" runat="server" /></li>
    <li>新增会员：<Lanvoza:ClassShowOnDataLitl ID="userNewAddToday" runat="server" /></li>
    <li>新增代理商：<Lanvoza:ClassShowOnDataLitl ID="agentNewAddToday" runat="server" /></li>
    <li>今日生日客户：<Lanvoza:ClassShowOnDataLitl ID="userNumbBirthdayToday" runat="server" /></li>
  </ul>
  <h2>昨日</h2>
  <ul>
    <li>订单数：<Lanvoza:ClassShowOnDataLitl ID="orderNumbYesterday" runat="server" /></li>
    <li>订单金额：<Lanvoza:ClassShowOnDataLitl ID="orderPriceYesterday" runat="server" /></li>
    <li>订单毛利润：<Lanvoza:ClassShowOnDataLitl ID="orderProfitYesterday" runat="server" /></li>
  </ul>
  <h2>统计</h2>
  <ul>
    <li>会员总数：<Lanvoza:ClassShowOnDataLitl ID="userNumb" runat="server" /></li>
    <li>代理商总数：<Lanvoza:ClassShowOnDataLitl ID="agentNumb" runat="server" /></li>
    <li>预付款总额：<Lanvoza:ClassShowOnDataLitl ID="Balance" runat="server" /></li>
    <li>申请提现总额：<Lanvoza:ClassShowOnDataLitl ID="BalanceDrawRequested" runat="server" /></li>
    <li>出售中商品：<Lanvoza:ClassShowOnDataLitl ID="productNumbOnSale" runat="server" CssClass="productNumbOnSale" /></li>
    <li>仓库中商品：<Lanvoza:ClassShowOnDataLitl ID="productNumbInStock" runat="server" CssClass="productNumbInStock" /></li>
  </ul>
  <h2>近七天订单金额</h2>
  <img ID="imgChartOfSevenDay" runat="server" alt="近七天订单金额" />
  <p>当前版本：<asp:Literal ID="editionNow" runat="server" /></p>
</div>
