<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="editorder">
  <h2>修改订单</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>订单编号：<asp:Literal ID="litOrderId" runat="server" />
    状态：<Lanvoza:PaymentStatusLabel ID="lblOrderPaymentStatus" runat="server" /> <Lanvoza:ShippingStatusLabel ID="lblOrderShippingStatus" runat="server" />
    <Lanvoza:RefundStatusLabel ID="lblOrderRefundStatus" runat="server" /> <Lanvoza:ActivityStatusLabel ID="lblOrderActivityStatus" runat="server" />
    金额：<Lanvoza:FormatedMoneyLabelForAdmin ID="litOrderPrice" runat="server" /> 下单时间：<Lanvoza:FormatedTimeLabel ID="litDateTime" runat="server" />
    会员名：<asp:Literal ID="litUserName" runat="server" /><asp:Literal ID="litRankName" runat="server" /></p>
  <Lanvoza:CustomGridView ID="grdProducts" runat="server" AutoGenerateColumns="false" DataKeyNames="ItemId">
    <Columns>
      <Lanvoza:CheckBoxField />
      <asp:TemplateField HeaderText="商品">
        <ItemTemplate><Lanvoza:ProductNavigationDetails ID="productNavigationDetails1" runat="server" ProductId='<%# Eval("ProductId") %>' ProductName='<%# Eval("ItemDescription") %>' /></ItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="数量">
        <ItemTemplate><asp:Literal ID="litQuantity" runat="server" Text='<%# Eval("Quantity") %>' /></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="txtQuantity" runat="server" Text='<%# Eval("Quantity") %>' /></EditItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="单价">
        <ItemTemplate><Lanvoza:FormatedMoneyLabelForAdmin ID="lblAmount" runat="server" Money='<%# Eval("ItemAdjustedPrice") %>' /></ItemTemplate>
      </asp:TemplateField>
      <asp:CommandField HeaderText="操作" ShowEditButton="true" EditText="修改" UpdateText="保存" CancelText="取消" ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </Lanvoza:CustomGridView>
  <asp:Panel ID="plOrderNoPay" runat="server">
    <p>商品编码：<asp:TextBox ID="txtSKU" runat="server" /> 数量：<asp:TextBox ID="txtQuantity" runat="server" /> <asp:Button ID="btnSubmit" runat="server" Text="添加商品" /> <asp:Button ID="btnCancel" runat="server" Text="取消" /> <asp:Button ID="btnDelete" runat="server" Text="删除选中商品" /></p>
    <p>运费：<asp:TextBox ID="txtAdjustedFreight" runat="server" /> 支付手续费：<asp:TextBox ID="txtAdjustedPayCharge" runat="server" /> 涨价或折扣：<asp:TextBox ID="txtAdjustedDiscount" runat="server" />
      <asp:Button ID="btnUpdateOrderAmount" runat="server" Text="修改订单金额" /></p>
  </asp:Panel>
  <asp:Panel ID="plOrderPay" runat="server" Visible="false">订单已付款，不能修改</asp:Panel>
  <p>订单总额：<span id="litOrderTotal" runat="server"></span> 商品金额：<span id="litNochangePrcie" runat="server"></span></p>
</div>
