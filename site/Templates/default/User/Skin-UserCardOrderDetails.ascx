<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="usercardorderdetails">
  <h1>订单详情</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <p>订单编号：<asp:Literal ID="litOrderId" runat="server" /> 订单状态：<Hi:OrderStatusLabel ID="orderStatus" runat="server" />
    下单时间：<asp:Literal ID="litAddDate" runat="server" /> 订单金额：<asp:Literal ID="litOrderPirce" runat="server" /></p>
  <Lanvoza:Common_OrderManage_OrderItems runat="server">
    <SkinTemplate>
      <asp:DataList ID="dlstOrderItems" runat="server">
        <ItemTemplate><p><%# Eval("ItemDescription") %> × <%# Eval("Quantity") %></p></ItemTemplate>
      </asp:DataList>
    </SkinTemplate>
  </Lanvoza:Common_OrderManage_OrderItems>
  <asp:GridView ID="grdOrderCard" runat="server" AutoGenerateColumns="false">
    <Columns><asp:BoundField HeaderText="卡号" DataField="Numero" /><asp:BoundField HeaderText="密码" DataField="Password" /><asp:BoundField HeaderText="有效期" DataField="DueTime" DataFormatString="{0:yyyy-MM-dd}" /></Columns>
  </asp:GridView>
  <asp:GridView ID="grdOrderGift" runat="server" AutoGenerateColumns="false" ShowHeader="false">
    <Columns><asp:BoundField DataField="GiftName" /></Columns>
  </asp:GridView>
  <p>支付方式：<asp:Literal ID="lblPaymentType" runat="server" /> <asp:HyperLink ID="hlEidtPayment" runat="server" Text="修改支付方式" Visible="false" />
    <asp:Literal ID="litShippNumber" runat="server" /></p>
  <p>留言：<asp:Literal ID="litRemark" runat="server" /></p>
  <p>商品金额：<asp:Literal ID="litAmount" runat="server" /> 积分：<asp:Literal ID="litPoints" runat="server" /> 手续费：<asp:Literal ID="litPayCharge" runat="server" />
    <asp:Literal ID="litDiscount" runat="server" /> <asp:Literal ID="litDiscountValue" runat="server" /> <asp:Literal ID="litCoupon" runat="server" /> <asp:Literal ID="litCouponValue" runat="server" />
    订单总额：<asp:Literal ID="litTotalPrice" runat="server" /></p>
  <asp:GridView ID="grdDiscount" runat="server" />
  <asp:GridView ID="grdOrderStatusChanges" runat="server" AutoGenerateColumns="false">
    <Columns><asp:TemplateField HeaderText="状态"><ItemTemplate><Hi:OrderStatusLabel ID="lblStatusCode" runat="server" StatusCode='<%# Eval("StatusCode") %>' /></ItemTemplate></asp:TemplateField><asp:BoundField HeaderText="时间" DataField="StatusDate" /></Columns>
  </asp:GridView>
  <asp:GridView ID="grdOrderActionHistorys" runat="server" AutoGenerateColumns="false">
    <Columns><asp:BoundField HeaderText="操作" DataField="ActionCode" /><asp:BoundField HeaderText="时间" DataField="ActionDate" /></Columns>
  </asp:GridView>
</div>
