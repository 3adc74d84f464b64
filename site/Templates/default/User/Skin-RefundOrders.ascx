<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Tags" Namespace="Lanvoza.Web.Tags" Assembly="Lanvoza.Web.Tags" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="refundorders">
  <h1>申请退款</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <p>用户名：<Lanvoza:Common_RefundOrder_UserName runat="server" /></p>
  <p>订单编号：<Lanvoza:Common_RefundOrder_OrderNumberShow runat="server" /></p>
  <Lanvoza:Common_RefundOrder_IsAllRefund runat="server" AutoPostBack="true" RepeatLayout="Flow" RepeatDirection="Horizontal" />
  <Lanvoza:Common_RefundOrder_OrderItems runat="server">
    <SkinTemplate>
      <asp:DataList ID="listOrderItems" runat="server" DataKeyField="ItemId">
        <ItemTemplate><p><asp:CheckBox ID="checkboxCol" runat="server" /> <asp:Literal ID="litItem" runat="server" Text='<%# Eval("ItemDescription") %>' />
          × <asp:Literal ID="litQuantity" runat="server" Text='<%# Eval("Quantity") %>' /> 单价：<Lanvoza:FormatedMoneyLabel ID="lblPrice" runat="server" Money='<%# Eval("AdjustedPrice") %>' /></p></ItemTemplate>
      </asp:DataList>
    </SkinTemplate>
  </Lanvoza:Common_RefundOrder_OrderItems>
  <p><Lanvoza:Common_RefundOrder_AmountTag runat="server" Text="退款金额：" /><Lanvoza:Common_RefundOrder_Amount runat="server" /></p>
  <p>交易密码：<Lanvoza:Common_RefundOrder_TradePassword runat="server" TextMode="Password" /></p>
  <p>退款原因：<Lanvoza:Common_RefundOrder_Remark runat="server" TextMode="MultiLine" /></p>
  <p><Tags:Common_RefundOrder_NextButton runat="server" Text="下一步" /></p>
</div>
