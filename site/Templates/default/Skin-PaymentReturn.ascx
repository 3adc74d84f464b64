<%@ Control Language="C#" %>
<div class="paymentreturn">
  <h1>订单支付</h1>
  <p><asp:Literal ID="litMessage" runat="server" /></p>
  <asp:GridView ID="grdCard" runat="server" AutoGenerateColumns="false">
    <Columns><asp:BoundField HeaderText="卡号" DataField="Numero" /><asp:BoundField HeaderText="密码" DataField="Password" /><asp:BoundField HeaderText="有效期" DataField="DueTime" DataFormatString="{0:yyyy-MM-dd}" /></Columns>
  </asp:GridView>
</div>
