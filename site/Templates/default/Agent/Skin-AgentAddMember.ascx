<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="../User/Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="addmember">
  <h1>添加会员</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:AgentAddUserControl ID="userControl" runat="server">
    <SkinTemplate>
      <p>用户名：<asp:TextBox ID="txtUserName" runat="server" /></p>
      <p>密码：<asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
      <p>确认密码：<asp:TextBox ID="txtPasswordagain" runat="server" TextMode="Password" /></p>
      <p>电子邮件：<asp:TextBox ID="txtEmail" runat="server" /></p>
    </SkinTemplate>
  </Lanvoza:AgentAddUserControl>
  <p>会员等级：<Hi:MemberRankDropDownList ID="dropMember" runat="server" AllowNull="false" /></p>
  <p><asp:Button ID="btnCreate" runat="server" Text="添加" /></p>
</div>
