<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="forgotpassword">
  <p>新密码已发送到您的电子邮箱，请查收。<Lanvoza:Common_FindPassword_PasswordInfo runat="server" /></p>
  <asp:Button ID="btn_Common_FindPassword_OverButton" runat="server" Text="完成" />
</div>
