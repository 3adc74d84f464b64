<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Validator" Assembly="Lanvoza.Web.Controls" %>
<div class="register">
  <h1>会员注册</h1>
  <p><Lanvoza:Common_Register_StepInfo runat="server" /></p>
  <Hi:StatusMessage ID="Status" runat="server" Visible="false" />
  <table>
    <tr>
      <td>用户名：</td>
      <td>
        <Lanvoza:Common_Register_UserName runat="server" />
        <Hi:ValidateTarget ID="validateTargetUserName" runat="server" ControlToValidate="txt_Common_Register_UserName" NullToDisplay="请输入用户名">
          <Validators>
            <Hi:InputStringClientValidator ErrorMessage="用户名以字母或汉字开头，由字母、汉字、数字或下划线组成" />
          </Validators>
        </Hi:ValidateTarget>
      </td>
    </tr>
    <tr id="tblrPassword" runat="server">
      <td>登录密码：</td>
      <td><Lanvoza:Common_Register_Password runat="server" /> 6-20个字符</td>
    </tr>
    <tr id="tblrPassword2" runat="server">
      <td>确认密码：</td>
      <td><Lanvoza:Common_Register_AffirmPassword runat="server" /></td>
    </tr>
    <tr>
      <td>电子邮件：</td>
      <td><Lanvoza:Common_Register_Email runat="server" /></td>
    </tr>
    <tr>
      <td></td>
      <td><Lanvoza:Common_Register_TradePasswordIsPassword runat="server" Text="交易密码与登录密码相同" /></td>
    </tr>
    <tr id="tblrTradePassword" runat="server">
      <td>交易密码：</td>
      <td><Lanvoza:Common_Register_TradePassword runat="server" /> 6-20个字符</td>
    </tr>
    <tr>
      <td colspan="2"><span id="spanPassword" runat="server">确认交易密码：<Lanvoza:Common_Register_AffirmTradePassword runat="server" /></span></td>
    </tr>
    <tr>
      <td>推荐人：</td>
      <td><Lanvoza:Common_Register_Commend runat="server" /></td>
    </tr>
    <tr>
      <td>验证码：</td>
      <td><Lanvoza:Common_Register_Validate runat="server" /> <img src="<%= ResolveUrl("~/VerifyCodeImage.aspx") %>" alt="验证码" /></td>
    </tr>
  </table>
  <Lanvoza:Common_Register_Clause runat="server" />
  <p><Lanvoza:Common_Register_Button runat="server" /></p>
</div>
