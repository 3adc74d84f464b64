<%@ Control Language="C#" %>
<div class="adminerror">
  <h2>出错了</h2>
  <p><asp:Literal ID="litError" runat="server" /></p>
  <p><asp:Button ID="btnBak" runat="server" Text="返回" /></p>
</div>
