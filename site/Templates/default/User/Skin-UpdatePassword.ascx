<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Tags" Namespace="Lanvoza.Web.Tags" Assembly="Lanvoza.Web.Tags" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="updatepassword">
  <h1>修改登录密码</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <p>原密码：<Lanvoza:Common_ChangePassword_OldPassword runat="server" TextMode="Password" /></p>
  <p>新密码：<Lanvoza:Common_ChangePassword_NewPassword runat="server" TextMode="Password" /></p>
  <p>确认新密码：<Lanvoza:Common_ChangePassword_AffirmPassword runat="server" TextMode="Password" /></p>
  <p><Tags:Common_ChangePassword_OkButton1 runat="server" /> <Tags:Common_ChangePassword_ResetButton1 runat="server" /></p>
  <h1>修改交易密码</h1>
  <Hi:SmallStatusMessage ID="StatusTransactionPass" runat="server" Visible="false" />
  <p>原交易密码：<Lanvoza:Common_ChangePassword_SwapOldPassword runat="server" TextMode="Password" /></p>
  <p>新交易密码：<Lanvoza:Common_ChangePassword_SwapNewPassword runat="server" TextMode="Password" /></p>
  <p>确认新交易密码：<Lanvoza:Common_ChangePassword_SwapAffirmPassword runat="server" TextMode="Password" /></p>
  <p><Tags:Common_ChangePassword_OkButton2 runat="server" /> <Tags:Common_ChangePassword_ResetButton2 runat="server" /></p>
  <h1>密码保护</h1>
  <Hi:SmallStatusMessage ID="StatusPasswordProtection" runat="server" Visible="false" />
  <table>
    <tr id="tblrOldQuestion" runat="server"><td>原问题：</td><td><Lanvoza:Common_ChangePassword_OldQuestion runat="server" /></td></tr>
    <tr id="tblrOldAnswer" runat="server"><td>原答案：</td><td><Lanvoza:Common_ChangePassword_OldResult runat="server" /></td></tr>
    <tr><td>新问题：</td><td><Lanvoza:Common_ChangePassword_ChoiceQuestion runat="server" /></td></tr>
    <tr><td>新答案：</td><td><Lanvoza:Common_ChangePassword_Result runat="server" /></td></tr>
  </table>
  <p><Tags:Common_ChangePassword_OkButton3 runat="server" /> <Tags:Common_ChangePassword_ResetButton3 runat="server" /></p>
</div>
