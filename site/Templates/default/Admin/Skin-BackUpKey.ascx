<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="backupkey">
  <h2>备份密钥</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>备份密码：<asp:TextBox ID="txtBackupPassWord" runat="server" TextMode="Password" /> <asp:Button ID="btnBackupOK" runat="server" Text="备份" /></p>
</div>
