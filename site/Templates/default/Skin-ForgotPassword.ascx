<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="forgotpassword">
  <Hi:StatusMessage ID="Status" runat="server" Visible="false" />
  <table>
    <tr id="findUser" runat="server"><td>用户名：</td><td><Lanvoza:Common_FindPassword_UserName runat="server" /></td></tr>
    <tr id="findQuestion" runat="server"><td>密码问题：<Lanvoza:Common_FindPassword_Question runat="server" /></td><td>答案：<Lanvoza:Common_FindPassword_Answer runat="server" /></td></tr>
  </table>
  <asp:Button ID="btn_Common_FindPassword_NextButton" runat="server" Text="下一步" />
  <asp:Button ID="Common_FindPassword_FindButton" runat="server" Text="找回密码" />
  <asp:Button ID="btn_Common_FindPassword_BackButton" runat="server" Text="返回" />
</div>
