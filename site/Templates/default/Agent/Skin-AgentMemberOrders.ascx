<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="../User/Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="agentmemberorders">
  <h1>会员订单</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <p><Lanvoza:Common_OrderManage_OrderInfo runat="server" /></p>
  <p>订单编号：<Lanvoza:Common_OrderManage_OrderNumber runat="server" /> 订单状态：<Lanvoza:Common_OrderManage_OrderState runat="server" />
    下单时间：<Lanvoza:Common_OrderManage_OrderTime1 runat="server" /> 至 <Lanvoza:Common_OrderManage_OrderTime2 runat="server" />
    <Lanvoza:Common_OrderManage_QueryButton runat="server" Text="查询" /></p>
  <asp:DataList ID="listOrders" runat="server" DataKeyField="OrderId">
    <ItemTemplate>
      <p class="order">订单 <%# Eval("OrderId") %> 会员：<%# Eval("UserName") %> <%# Eval("OrderDate", "{0:yyyy-MM-dd HH:mm}") %> 商品金额：<%# Eval("Amount", "{0:F2}") %>
        状态：<Hi:OrderStatusLabel ID="lblOrderStatus" runat="server" StatusCode='<%# Eval("OrderStatus") %>' />
        <asp:Label ID="lblOrderType" runat="server" Text='<%# Eval("OrderType") %>' Visible="false" />
        <asp:HyperLink ID="hlinkOrderDetails" runat="server" Text="查看" />
        <asp:LinkButton ID="btnPay" runat="server" CommandName="Pay" Text="代付款" Visible="false" /></p>
    </ItemTemplate>
  </asp:DataList>
  <Hi:CurrentPage ID="currentPage" runat="server" />
  <UI:Pager ID="pager" runat="server" />
</div>
