<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="restorekey">
  <h2>恢复密钥</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>密钥文件：<asp:FileUpload ID="keyFileUpLoad" runat="server" /></p>
  <p>备份密码：<asp:TextBox ID="txtRestorePassWord" runat="server" TextMode="Password" /> <asp:Button ID="btnRestoreOK" runat="server" Text="恢复" /></p>
</div>
