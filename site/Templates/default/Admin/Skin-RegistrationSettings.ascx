<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Backstage" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="FCKeditorV2" Namespace="FredCK.FCKeditorV2" Assembly="FredCK.FCKeditorV2" %>
<div class="registrationsettings">
  <h2>注册设置</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>允许登录：<Backstage:AllowLoginRadioButtonList ID="ynrblAllowLogin" runat="server" /></p>
  <p>允许新用户注册：<UI:YesNoRadioButtonList ID="ynrblAllowNewUserRegistration" runat="server" /></p>
  <p>账号激活方式：<Lanvoza:AccountActivationRadioButtonList ID="aarbAccountActivation" runat="server" /></p>
  <p>找回密码方式：<Backstage:PasswordRecoveryRadioButtonList ID="dropPasswordRecovery" runat="server" /></p>
  <p>最低提现金额：<asp:TextBox ID="txtMinDrawMoney" runat="server" /></p>
  <p>收货地址数量：<asp:TextBox ID="txtShippingAddressQuantity" runat="server" /></p>
  <p>会员支付方式数量：<asp:TextBox ID="txtMemberPaymentModeQuantity" runat="server" /></p>
  <p>启用头像：<UI:YesNoRadioButtonList ID="ynrblEnableAvatars" runat="server" /></p>
  <p>头像尺寸：宽 <asp:TextBox ID="txtAvatarWidth" runat="server" /> 高 <asp:TextBox ID="txtAvatarHeight" runat="server" /></p>
  <p>服务条款：<FCKeditorV2:FCKeditor ID="fkTermsOfService" runat="server" /></p>
  <p><asp:Button ID="btnChangeRegistrationSettings" runat="server" Text="保存" /></p>
</div>
