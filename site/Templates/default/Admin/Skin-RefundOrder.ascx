<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="refundorder">
  <h2>处理退款</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>订单编号：<asp:Literal ID="litOrderId" runat="server" />
    状态：<Lanvoza:PaymentStatusLabel ID="lblOrderPaymentStatus" runat="server" /> <Lanvoza:ShippingStatusLabel ID="lblOrderShippingStatus" runat="server" />
    <Lanvoza:RefundStatusLabel ID="lblOrderRefundStatus" runat="server" /> <Lanvoza:ActivityStatusLabel ID="lblOrderActivityStatus" runat="server" />
    金额：<Lanvoza:FormatedMoneyLabelForAdmin ID="litOrderPrice" runat="server" /> 下单时间：<Lanvoza:FormatedTimeLabel ID="litDateTime" runat="server" /></p>
  <p>会员名：<asp:Literal ID="litUserName" runat="server" /><asp:Literal ID="litRankName" runat="server" /></p>
  <asp:DataList ID="dlstOrderItems" runat="server">
    <ItemTemplate><%# Eval("ItemDescription") %>（<%# Eval("SKU") %>） × <%# Eval("Quantity") %> <%# Eval("ItemAdjustedPrice", "{0:F2}") %></ItemTemplate>
  </asp:DataList>
  <p>申请人：<asp:Label ID="lblOrderMam" runat="server" /> 退款金额：<Lanvoza:FormatedMoneyLabelForAdmin ID="lblOrderAmount" runat="server" />
    退到预付款：<asp:Label ID="lblIsAdvances" runat="server" /></p>
  <p>退款理由：<asp:Label ID="lblRefundReasons" runat="server" /></p>
  <p><asp:Button ID="btnComfirmRefund" runat="server" Text="同意退款" /> <asp:Button ID="btnRejectRefund" runat="server" Text="拒绝退款" /></p>
</div>
