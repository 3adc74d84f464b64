<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="integrationdzsetting">
  <h2>DISCUZ!NT 论坛整合设置</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>论坛名称：<asp:TextBox ID="txtForumName" runat="server" /></p>
  <p>论坛地址：<asp:TextBox ID="txtForumURL" runat="server" /></p>
  <p>数据库服务器：<asp:TextBox ID="txtDataSource" runat="server" /></p>
  <p>数据库名：<asp:TextBox ID="txtInitialCatalog" runat="server" /></p>
  <p>数据库用户：<asp:TextBox ID="txtUserID" runat="server" /></p>
  <p>数据库密码：<asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
  <p>表前缀：<asp:TextBox ID="txtTableprefix" runat="server" /></p>
  <p>密码密钥：<asp:TextBox ID="txtPasswordkey" runat="server" /></p>
  <p>Cookie 域：<asp:TextBox ID="txtCookieDomain" runat="server" /></p>
  <p>启用整合：<asp:RadioButtonList ID="rblIsOff" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" Text="是" /><asp:ListItem Value="0" Text="否" /></asp:RadioButtonList></p>
  <p><asp:Button ID="btnIntegrationDZSetting" runat="server" Text="保存" /></p>
</div>
