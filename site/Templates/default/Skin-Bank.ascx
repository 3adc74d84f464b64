<%@ Control Language="C#" %>
<div class="bank">
  <h1>银行汇款</h1>
  <p>订单编号：<asp:Label ID="lblOrderId" runat="server" /> 订单金额：<asp:Label ID="lblOrderAmount" runat="server" /></p>
  <asp:DataList ID="dlstOrderItems" runat="server">
    <ItemTemplate><p><%# Eval("ItemDescription") %> × <%# Eval("Quantity") %></p></ItemTemplate>
  </asp:DataList>
  <p>支付方式：<asp:Label ID="lblPaymentName" runat="server" />（<asp:Label ID="lblPaymentType" runat="server" />）</p>
  <div class="paymentdescription"><asp:Literal ID="litlPayMentDes" runat="server" /></div>
</div>
