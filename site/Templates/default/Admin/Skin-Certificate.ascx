<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="certificate">
  <h2>证书备份与恢复</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p><asp:Literal ID="litNoCertificate" runat="server" Text="当前网店还没有证书" Visible="false" /> <asp:Button ID="btnBackup" runat="server" Text="备份证书" /></p>
  <p>证书文件：<asp:FileUpload ID="cerFileUpLoad" runat="server" /> <asp:Button ID="btnRestore" runat="server" Text="恢复证书" /></p>
</div>
