<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="userorders">
  <h1>我的订单</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <p><Lanvoza:Common_OrderManage_OrderInfo runat="server" /></p>
  <p>订单编号：<Lanvoza:Common_OrderManage_OrderNumber runat="server" /> 订单状态：<Lanvoza:Common_OrderManage_OrderState runat="server" />
    下单时间：<Lanvoza:Common_OrderManage_OrderTime1 runat="server" /> 至 <Lanvoza:Common_OrderManage_OrderTime2 runat="server" />
    <Lanvoza:Common_OrderManage_QueryButton runat="server" Text="查询" /></p>
  <Lanvoza:Common_OrderManage_OrderList runat="server">
    <SkinTemplate>
      <asp:DataList ID="listOrders" runat="server" DataKeyField="OrderId">
        <ItemTemplate>
          <p class="order">订单 <%# Eval("OrderId") %> <%# Eval("OrderDate", "{0:yyyy-MM-dd HH:mm}") %> 收货人：<%# Eval("ShipTo") %> 商品金额：<%# Eval("Amount", "{0:F2}") %>
            状态：<Hi:OrderStatusLabel ID="lblOrderStatus" runat="server" StatusCode='<%# Eval("OrderStatus") %>' />
            <asp:Label ID="lblOrderType" runat="server" Text='<%# Eval("OrderType") %>' Visible="false" />
            <asp:HyperLink ID="hlinkOrderDetails" runat="server" Text="查看" />
            <asp:HyperLink ID="hlinkPay" runat="server" Text="付款" Visible="false" NavigateUrl='<%# "~/SendPayment.aspx?orderId=" + Eval("OrderId") %>' />
            <asp:HyperLink ID="hlinkCancel" runat="server" Text="取消订单" Visible="false" />
            <asp:HyperLink ID="hlinkConfirmGoods" runat="server" Text="确认收货" Visible="false" NavigateUrl='<%# "~/user/ConfirmGoods.aspx?OrderId=" + Eval("OrderId") %>' />
            <asp:HyperLink ID="hlinkRefund" runat="server" Text="申请退款" Visible="false" NavigateUrl='<%# "~/user/RefundOrders.aspx?orderId=" + Eval("OrderId") %>' />
            <asp:LinkButton ID="btnCancelRefund" runat="server" CommandName="CanelRefund" Text="撤销退款申请" Visible="false" /></p>
        </ItemTemplate>
      </asp:DataList>
    </SkinTemplate>
  </Lanvoza:Common_OrderManage_OrderList>
  <Hi:CurrentPage ID="currentPage" runat="server" />
  <UI:Pager ID="pager" runat="server" />
</div>
