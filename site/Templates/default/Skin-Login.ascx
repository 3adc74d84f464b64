<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="login">
  <h1>会员登录</h1>
  <Hi:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>用户名：<Lanvoza:Common_Login_UserName runat="server" /></p>
  <p>密　码：<Lanvoza:Common_Login_Password runat="server" /></p>
  <p>验证码：<Lanvoza:Common_Login_Validate runat="server" /> <img src="<%= ResolveUrl("~/VerifyCodeImage.aspx") %>" alt="验证码" /></p>
  <p><Lanvoza:Common_Login_Button runat="server" /> <span id="loginMessage"></span></p>
  <p><a href="<%= Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("ForgotPassword") %>">忘记密码</a></p>
  <p>还不是会员？<a href="<%= Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("register") %>">免费注册</a></p>
  <script type="text/javascript">
    // The sign-in goes through ValidateLogin.ashx first (it also signs into the integrated forum); when it answers OK,
    // the form is posted as it stands (verify code, return address), otherwise its message is shown.
    (function () {
      var button = document.querySelector("input[id$='btn_Common_Login_Button']"), signedIn = false;
      button.onclick = function () {
        if (signedIn) {
          return true;
        }
        var request = new XMLHttpRequest();
        request.open("POST", "<%= ResolveUrl("~/ValidateLogin.ashx") %>", true);
        request.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
        request.onreadystatechange = function () {
          if (request.readyState == 4) {
            var answer = JSON.parse(request.responseText);
            if (answer.Status == "OK") {
              signedIn = true;
              button.click();
            } else {
              document.getElementById("loginMessage").innerHTML = answer.Msg;
            }
          }
        };
        request.send("username=" + encodeURIComponent(document.querySelector("input[id$='txt_Common_Login_UserName']").value)
          + "&password=" + encodeURIComponent(document.querySelector("input[id$='txt_Common_Login_Password']").value));
        return false;
      };
    })();
  </script>
</div>
