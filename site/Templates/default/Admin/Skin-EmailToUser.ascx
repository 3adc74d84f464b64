<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Kindeditor" Namespace="kindeditor.Net" Assembly="kindeditor.Net" %>
<div class="emailtouser">
  <h2>群发邮件</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p><asp:RadioButton ID="radSendOne" runat="server" GroupName="sendTo" Text="发给一个会员" /> <asp:TextBox ID="txtSearchText" runat="server" /></p>
  <p><asp:RadioButton ID="radSendMore" runat="server" GroupName="sendTo" Text="按等级群发" Checked="true" /> <asp:DropDownList ID="dropUserRank" runat="server" /></p>
  <p>邮件标题：<asp:TextBox ID="txtSubject" runat="server" /></p>
  <p>邮件内容：<Kindeditor:KindeditorControl ID="fcEmailContent" runat="server" /></p>
  <p><asp:Button ID="btnSendButton" runat="server" Text="发送" /></p>
</div>
