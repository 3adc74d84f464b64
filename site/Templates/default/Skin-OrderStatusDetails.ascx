<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Tags" Assembly="Lanvoza.Web.Tags" %>
<div class="orderstatus">
  <h1>订单查询</h1>
  <Lanvoza:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <p>订单编号：<Lanvoza:Common_QueryOrder_Number runat="server" /> 电子邮件：<Lanvoza:Common_QueryOrder_Email runat="server" />
    <Lanvoza:Common_QueryOrder_Button runat="server" Text="查询" /></p>
  <table>
    <tr id="tablerOrderStatus" runat="server">
      <td>订单 <Lanvoza:Common_QueryOrder_OrderId runat="server" /> 金额：<Lanvoza:Common_QueryOrder_OrderAmont runat="server" /> 下单时间：<Lanvoza:Common_QueryOrder_OrderDate runat="server" />
        订单状态：<Lanvoza:ActivityStatusLabel ID="lblOrderActivityStatus" runat="server" /> 付款状态：<Lanvoza:PaymentStatusLabel ID="lblOrderPaymentStatus" runat="server" />
        发货状态：<Lanvoza:ShippingStatusLabel ID="lblOrderShippingStatus" runat="server" /> 退款状态：<Lanvoza:RefundStatusLabel ID="lblOrderRefundStatus" runat="server" /></td>
    </tr>
  </table>
  <p><Lanvoza:Common_QueryOrder_PayButton runat="server" Text="付款" /></p>
</div>
