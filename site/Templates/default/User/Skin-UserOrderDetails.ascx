<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="userorderdetails">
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
  <asp:GridView ID="grdOrderGift" runat="server" AutoGenerateColumns="false" ShowHeader="false">
    <Columns><asp:BoundField DataField="GiftName" /></Columns>
  </asp:GridView>
  <asp:GridView ID="grdOrderOption" runat="server" AutoGenerateColumns="false" ShowHeader="false">
    <Columns><asp:BoundField DataField="ListDescription" /><asp:BoundField DataField="ItemDescription" /></Columns>
  </asp:GridView>
  <p>收货人：<asp:Literal ID="lblShipTo" runat="server" /> 所在地区：<asp:Literal ID="lblRegion" runat="server" /> 详细地址：<asp:Literal ID="lblAddress" runat="server" />
    邮政编码：<asp:Literal ID="lblZipcode" runat="server" /> 电话号码：<asp:Literal ID="lblTellPhone" runat="server" /> 手机号码：<asp:Literal ID="lblPhone" runat="server" />
    <asp:HyperLink ID="hlEditAddress" runat="server" Text="修改收货地址" Visible="false" /></p>
  <p>支付方式：<asp:Literal ID="lblPaymentType" runat="server" /> <asp:HyperLink ID="hlEidtPayment" runat="server" Text="修改支付方式" Visible="false" />
    配送方式：<asp:Literal ID="lblModeName" runat="server" /> <asp:HyperLink ID="hlEditMode" runat="server" Text="修改配送方式" Visible="false" />
    发货单号：<asp:Literal ID="litShippNumber" runat="server" /></p>
  <p>留言：<asp:Literal ID="litRemark" runat="server" /></p>
  <p>商品金额：<asp:Literal ID="litAmount" runat="server" /> 重量：<asp:Literal ID="litWeight" runat="server" /> 积分：<asp:Literal ID="litPoints" runat="server" />
    运费：<asp:Literal ID="litFreight" runat="server" /> 手续费：<asp:Literal ID="litPayCharge" runat="server" /> 订单选项费用：<asp:Literal ID="litOptionPrice" runat="server" />
    <asp:Literal ID="litDiscount" runat="server" /> <asp:Literal ID="litDiscountValue" runat="server" /> <asp:Literal ID="litCoupon" runat="server" /> <asp:Literal ID="litCouponValue" runat="server" />
    订单总额：<asp:Literal ID="litTotalPrice" runat="server" /></p>
  <asp:GridView ID="grdOrderStatusChanges" runat="server" AutoGenerateColumns="false">
    <Columns><asp:TemplateField HeaderText="状态"><ItemTemplate><Hi:OrderStatusLabel ID="lblStatusCode" runat="server" StatusCode='<%# Eval("StatusCode") %>' /></ItemTemplate></asp:TemplateField><asp:BoundField HeaderText="时间" DataField="StatusDate" /></Columns>
  </asp:GridView>
  <asp:GridView ID="grdOrderActionHistorys" runat="server" AutoGenerateColumns="false">
    <Columns><asp:BoundField HeaderText="操作" DataField="ActionCode" /><asp:BoundField HeaderText="时间" DataField="ActionDate" /></Columns>
  </asp:GridView>
</div>
