<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Backstage" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<div class="photosavetype">
  <h2>图片存储设置</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <table>
    <tr><td>上传文件大小上限(KB)：</td><td><asp:TextBox ID="txtMaxUploadSize" runat="server" /></td></tr>
    <tr><td>存储方式：</td><td><Backstage:UploadSaveTypeDropDownList ID="dropUploadSaveType" runat="server" AutoPostBack="true" /></td></tr>
    <tr id="trFtpServer" runat="server"><td>FTP服务器：</td><td><asp:TextBox ID="txtFtpServer" runat="server" /></td></tr>
    <tr id="trFtpServerUserName" runat="server"><td>FTP用户名：</td><td><asp:TextBox ID="txtFtpServerUserName" runat="server" /></td></tr>
    <tr id="trFtpServerPassword" runat="server"><td>FTP密码：</td><td><asp:TextBox ID="txtFtpServerPassword" runat="server" TextMode="Password" /></td></tr>
    <tr id="trFtpServerPassword2" runat="server"><td>确认密码：</td><td><asp:TextBox ID="txtFtpServerPassword2" runat="server" TextMode="Password" /></td></tr>
    <tr id="trFtpHomePath" runat="server"><td>FTP主目录：</td><td><asp:TextBox ID="txtFtpHomePath" runat="server" /></td></tr>
    <tr id="trImageUrlPrefix" runat="server"><td>图片地址前缀：</td><td><asp:TextBox ID="txtImageUrlPrefix" runat="server" /></td></tr>
  </table>
  <p><asp:Button ID="btnChangeSiteSet" runat="server" Text="保存" /></p>
</div>
