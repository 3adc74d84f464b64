<%@ Page Language="C#" AutoEventWireup="true" Inherits="Lanvoza.Web.Site.Installer.Default" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>安装向导</title></head>
<body>
<form id="form1" runat="server">
  <h1><asp:Literal ID="label1" runat="server" Text="安装向导" /></h1>
  <p><asp:Literal ID="Literal1" runat="server" Text="欢迎使用本网店系统。" /></p>
  <p><asp:Literal ID="Literal2" runat="server" Text="请阅读以下许可协议，同意后方可继续安装：" /></p>
  <div><asp:Literal ID="litArea" runat="server" Text="使用本软件即表示您同意遵守本软件的许可协议。" /></div>
  <p><asp:Literal ID="Literal3" runat="server" Text="您是否同意上述协议？" /></p>
  <asp:Button ID="btnNo" runat="server" Text="不同意" OnClientClick="window.close();return false;" />
  <asp:Button ID="btnAgree" runat="server" Text="同意" OnClick="btnAgree_Click" />
</form>
</body>
</html>
