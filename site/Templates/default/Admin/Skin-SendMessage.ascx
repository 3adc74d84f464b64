<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="sendmessage">
  <h2>发送站内消息</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>标题：<asp:TextBox ID="txtTitle" runat="server" /></p>
  <p>内容：<asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" /></p>
  <p><asp:Button ID="btnRefer" runat="server" Text="下一步" /></p>
</div>
