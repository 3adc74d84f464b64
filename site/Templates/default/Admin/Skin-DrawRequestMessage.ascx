<%@ Control Language="C#" %>
<div class="drawrequestmessage">
  <h2>拒绝提现申请</h2>
  <p><asp:Literal ID="lblDeleleaffirmText" runat="server" Text="确定要拒绝这个提现申请吗？" /></p>
</div>
