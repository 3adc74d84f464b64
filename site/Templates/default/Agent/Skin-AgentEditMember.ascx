<%@ Control Language="C#" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="../User/Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="editmember">
  <h1>会员账号</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <Hi:SmallStatusMessage ID="Statuses1" runat="server" Visible="false" />
  <p>编号：<asp:Literal ID="lblIdentificationValue" runat="server" /> 登录名：<asp:Literal ID="lblLoginNameValue" runat="server" /></p>
  <p>注册时间：<Hi:FormatedTimeLabel ID="lblRegsTimeValue" runat="server" /> 最后登录：<Hi:FormatedTimeLabel ID="lblLastLoginTimeValue" runat="server" />
    最后访问：<Hi:FormatedTimeLabel ID="lblLastVisitTimeValue" runat="server" /> 消费总额：<asp:Literal ID="lblTotalAmountValue" runat="server" /></p>
  <p>字体：<Hi:FontSizeDropDownList ID="fontSizeList" runat="server" /> 时区：<Hi:TimezoneDropDownList ID="timezoneList" runat="server" />
    日期格式：<Hi:DateFormatDropDownList ID="dateFormatDate" runat="server" /></p>
  <p>头像已审核：<UI:YesNoRadioButtonList ID="radlHeadISPass" runat="server" /> 强制登录：<UI:YesNoRadioButtonList ID="radlMandatoryLogin" runat="server" />
    账号状态：<Hi:AccountStatusDropDownList ID="dropAccountList" runat="server" /></p>
  <p><asp:Button ID="btnEditManagerAccount" runat="server" Text="保存" /></p>
  <h1>个人资料</h1>
  <Hi:SmallStatusMessage ID="Statuses2" runat="server" Visible="false" />
  <p>真实姓名：<asp:TextBox ID="txtRealName" runat="server" /></p>
  <p>出生日期：<Hi:Calendar ID="calBirthday" runat="server" /></p>
  <p>电子邮件：<asp:TextBox ID="txtprivateEmail" runat="server" /></p>
  <p>性别：<Hi:GenderRadioButtonList ID="gender" runat="server" /></p>
  <p><asp:Button ID="btnEditProfile" runat="server" Text="保存" /></p>
  <h1>密码</h1>
  <Hi:SmallStatusMessage ID="Statuses3" runat="server" Visible="false" />
  <asp:Panel ID="panelOld" runat="server"><p>原密码：<asp:TextBox ID="txtOldPassWord" runat="server" TextMode="Password" /></p></asp:Panel>
  <p>新密码：<asp:TextBox ID="txtNewPassWord" runat="server" TextMode="Password" /> <asp:Button ID="btnEditPassWordOK" runat="server" Text="修改" /></p>
  <p>启用交易密码：<UI:YesNoRadioButtonList ID="radlEnablePassWord" runat="server" /></p>
  <asp:Panel ID="panelOldTran" runat="server"><p>原交易密码：<asp:TextBox ID="txtOldTranPassWord" runat="server" TextMode="Password" /></p></asp:Panel>
  <p>新交易密码：<asp:TextBox ID="txtTransactionPassWord" runat="server" TextMode="Password" />
    确认：<asp:TextBox ID="txtTransactionPassWordCompare" runat="server" TextMode="Password" /> <asp:Button ID="btnEditTransactionPassWord" runat="server" Text="修改" /></p>
  <h1>头像</h1>
  <Hi:SmallStatusMessage ID="Statuses4" runat="server" Visible="false" />
  <p><asp:Literal ID="lbluserAvatarNull" runat="server" /><Hi:UserAvatar ID="userAvatar" runat="server" /></p>
  <p>显示头像：<UI:YesNoRadioButtonList ID="radlISopenAvaters" runat="server" /></p>
  <p>上传头像：<asp:FileUpload ID="uploadedAvatar" runat="server" /> <asp:Button ID="btnSaveChanage" runat="server" Text="上传" /></p>
</div>
