<%@ Control Language="C#" %>
<div class="inpourreturn">
  <h1>充值结果</h1>
  <p><asp:Literal ID="litMessage" runat="server" /></p>
</div>
