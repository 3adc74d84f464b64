<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Tags" Namespace="Lanvoza.Web.Tags" Assembly="Lanvoza.Web.Tags" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="refundordersconfirm">
  <h1>确认退款申请</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <p>用户名：<Lanvoza:Common_RefundOrder_UserName runat="server" /></p>
  <p>订单编号：<Lanvoza:Common_RefundOrder_OrderNumberShow runat="server" /></p>
  <p>退款方式：<Lanvoza:Common_RefundOrder_OrderStatusShow runat="server" /></p>
  <Lanvoza:Common_RefundOrder_OrderItems runat="server">
    <SkinTemplate>
      <asp:DataList ID="listOrderItems" runat="server">
        <ItemTemplate><p><%# Eval("ItemDescription") %> × <%# Eval("Quantity") %> 单价：<Lanvoza:FormatedMoneyLabel runat="server" Money='<%# Eval("AdjustedPrice") %>' /></p></ItemTemplate>
      </asp:DataList>
    </SkinTemplate>
  </Lanvoza:Common_RefundOrder_OrderItems>
  <p>退款金额：<Lanvoza:Common_RefundOrder_Amount runat="server" /></p>
  <p>退款原因：<Lanvoza:Common_RefundOrder_RemarkShow runat="server" /></p>
  <p><Tags:Common_RefundOrder_ConfirmBackButton runat="server" Text="上一步" /> <Tags:Common_RefundOrder_ConfirmButton runat="server" Text="确认" /></p>
</div>
