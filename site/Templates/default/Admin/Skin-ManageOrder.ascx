<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="manageorder">
  <h2>订单管理</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>
    <asp:HyperLink ID="hlinkAllOrder" runat="server" Text="所有订单" />
    <asp:HyperLink ID="hlinkNotPay" runat="server" Text="等待买家付款" />
    <asp:HyperLink ID="hlinkYetPay" runat="server" Text="买家已付款" />
    <asp:HyperLink ID="hlinkSendingGoods" runat="server" Text="等待发货" />
    <asp:HyperLink ID="hlinkSendedGoods" runat="server" Text="已发货" />
    <asp:HyperLink ID="hlinkTradeFinished" runat="server" Text="已完成" />
    <asp:HyperLink ID="hlinkRequested" runat="server" Text="申请退款" />
    <asp:HyperLink ID="hlinkRefund" runat="server" Text="完成退款" />
  </p>
  <p>
    会员名：<asp:TextBox ID="txtUserName" runat="server" />
    收货人：<asp:TextBox ID="txtShipTo" runat="server" />
    订单编号：<asp:TextBox ID="txtOrderId" runat="server" />
    订单状态：<Lanvoza:OrderStautsForSearchDropDownList ID="dropOrderStatus" runat="server" />
    支付方式：<Lanvoza:PaymentDropDownList ID="dropPayment" runat="server" />
    下单时间：<Lanvoza:WebCalendar ID="calendarStartDate" runat="server" /> 至 <Lanvoza:WebCalendar ID="calendarEndDate" runat="server" />
    每页显示：<Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" />
    <asp:LinkButton ID="btnSearchButton" runat="server" Text="查询" />
  </p>
  <Lanvoza:CustomGridView ID="grdOrders" runat="server" AutoGenerateColumns="false" DataKeyNames="OrderId" EmptyDataText="没有找到符合条件的订单">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="订单编号" DataField="OrderId" />
      <asp:BoundField HeaderText="会员名" DataField="UserName" />
      <asp:BoundField HeaderText="收货人" DataField="ShipTo" />
      <asp:BoundField HeaderText="下单时间" DataField="OrderDate" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
      <asp:BoundField HeaderText="订单金额" DataField="OrderTotal" DataFormatString="{0:F2}" />
      <asp:TemplateField HeaderText="状态">
        <ItemTemplate>
          <Lanvoza:PaymentStatusLabel ID="lblOrderPaymentStatus" runat="server" Text='<%# Eval("PaymentStatus") %>' />
          <Lanvoza:RefundStatusLabel ID="lblOrderRefundStatus" runat="server" Text='<%# Eval("RefundStatus") %>' />
          <Lanvoza:ShippingStatusLabel ID="lblOrderShippingStatus" runat="server" Text='<%# Eval("ShippingStatus") %>' />
          <Lanvoza:ActivityStatusLabel ID="lblOrderActivityStatus" runat="server" Text='<%# Eval("ActivityStatus") %>' />
          <asp:Label ID="lblIsCOD" runat="server" Text='<%# Eval("IsPOD") %>' Visible="false" />
        </ItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate>
          <asp:HyperLink ID="lkbtnSearch" runat="server" Text="查看" />
          <asp:HyperLink ID="lkbtnEdit" runat="server" Text="修改" Visible="false" />
          <asp:HyperLink ID="lkbtnBuyerRefund" runat="server" Text="处理退款" Visible="false" NavigateUrl='<%# "/admin/sales/RefundOrder.aspx?OrderId=" + Eval("OrderId") %>' />
          <asp:HyperLink ID="lkbtnSendGoods" runat="server" Text="发货" Visible="false" NavigateUrl='<%# "/admin/sales/SendGoods.aspx?OrderId=" + Eval("OrderId") %>' />
          <asp:HyperLink ID="hlinkClose" runat="server" Text="关闭" NavigateUrl='<%# (Eval("OrderType", "{0}") == "5" ? "/admin/sales/CloseCardOrder.aspx?OrderId=" : "/admin/sales/CloseOrder.aspx?OrderId=") + Eval("OrderId") %>' />
          <asp:HyperLink ID="hlinkCardOrder" runat="server" Text="点卡" Visible='<%# Eval("OrderType", "{0}") == "5" %>' NavigateUrl='<%# "/admin/sales/CardOrderDetails.aspx?OrderId=" + Eval("OrderId") %>' />
          <asp:HyperLink ID="hlinkEditCardOrder" runat="server" Text="修改点卡订单" Visible='<%# Eval("OrderType", "{0}") == "5" %>' NavigateUrl='<%# "/admin/sales/EditCardOrder.aspx?OrderId=" + Eval("OrderId") %>' />
          <asp:HyperLink ID="hlinkPrint" runat="server" Text="打印" Target="_blank" NavigateUrl='<%# "/admin/sales/PrintOrder.aspx?orderId=" + Eval("OrderId") %>' />
          <asp:HyperLink ID="hlinkPrintPacking" runat="server" Text="配货单" Target="_blank" NavigateUrl='<%# "/admin/sales/PrintPackingOrder.aspx?OrderId=" + Eval("OrderId") %>' />
          <Lanvoza:ImageLinkButton ID="lkbOption1" runat="server" />
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </Lanvoza:CustomGridView>
  <p><asp:Button ID="lkbtnDeleteCheck" runat="server" Text="删除" /></p>
  <UI:Pager ID="pager" runat="server" />
  <UI:Dialog ID="dlgAdminRemark" runat="server" Title="订单备注">
    <Content>
      <asp:TextBox ID="txtRemarkOrderId" runat="server" style="display:none" />
      <UI:CallBack ID="CBRemarkList" runat="server">
        <Content>
          <UI:TemplatedList ID="dlstRemarkList" runat="server">
            <ItemTemplate><%# Eval("Remark") %></ItemTemplate>
          </UI:TemplatedList>
        </Content>
      </UI:CallBack>
      <asp:TextBox ID="txtRemark" runat="server" TextMode="MultiLine" />
    </Content>
  </UI:Dialog>
  <UI:Dialog ID="dlgLeaveWord" runat="server" Title="订单留言">
    <Content>
      <UI:CallBack ID="CBLeaveWord" runat="server">
        <Content>
          <UI:TemplatedList ID="dlstLeaveWord" runat="server">
            <ItemTemplate><asp:Literal ID="litlUserRank" runat="server" Text='<%# Eval("UserId") %>' />：<%# Eval("PublishContent") %></ItemTemplate>
          </UI:TemplatedList>
        </Content>
      </UI:CallBack>
      <UI:CallBack ID="CBPager" runat="server">
        <Content><UI:Pager ID="leaveWordPager" runat="server" /></Content>
      </UI:CallBack>
      <asp:TextBox ID="txtLeaveWordAdd" runat="server" TextMode="MultiLine" />
    </Content>
  </UI:Dialog>
</div>
