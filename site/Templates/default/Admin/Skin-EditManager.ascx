<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="ajaxToolkit" Namespace="AjaxControlToolkit" Assembly="AjaxControlToolkit" %>
<div class="editmanager">
  <h2>编辑管理员</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <ajaxToolkit:TabContainer ID="tabContainerEditManager" runat="server">
    <ajaxToolkit:TabPanel ID="tabpanelAccountManager" runat="server" HeaderText="账号信息">
      <ContentTemplate>
        <p>编号：<asp:Literal ID="lblIdentificationValue" runat="server" /> 用户名：<asp:Literal ID="lblLoginNameValue" runat="server" /></p>
        <p>注册时间：<Lanvoza:FormatedTimeLabel ID="lblRegsTimeValue" runat="server" /> 最后登录：<Lanvoza:FormatedTimeLabel ID="lblLastLoginTimeValue" runat="server" /> 最后访问：<Lanvoza:FormatedTimeLabel ID="lblLastVisitTimeValue" runat="server" /></p>
        <p>头像已审核：<UI:YesNoRadioButtonList ID="radlHeadISPass" runat="server" /> 强制登录：<UI:YesNoRadioButtonList ID="radlMandatoryLogin" runat="server" /></p>
        <p>时区：<Lanvoza:TimezoneDropDownList ID="timezoneList" runat="server" /> 字号：<Lanvoza:FontSizeDropDownList ID="fontSizeList" runat="server" /> 日期格式：<Lanvoza:DateFormatDropDownList ID="dateFormatDate" runat="server" /></p>
        <p><asp:Button ID="btnEditManagerAccount" runat="server" Text="保存账号信息" /></p>
      </ContentTemplate>
    </ajaxToolkit:TabPanel>
    <ajaxToolkit:TabPanel ID="tabPanelprofile" runat="server" HeaderText="个人资料">
      <ContentTemplate>
        <p>真实姓名：<asp:TextBox ID="txtRealName" runat="server" /></p>
        <p>生日：<Lanvoza:Calendar ID="calBirthday" runat="server" /></p>
        <p>性别：<Lanvoza:GenderRadioButtonList ID="gender" runat="server" /></p>
        <p>电子邮件：<asp:TextBox ID="txtprivateEmail" runat="server" /></p>
        <p><asp:Button ID="btnEditProfile" runat="server" Text="保存个人资料" /></p>
      </ContentTemplate>
    </ajaxToolkit:TabPanel>
    <ajaxToolkit:TabPanel ID="tabPanelSecurity" runat="server" HeaderText="安全设置">
      <ContentTemplate>
        <asp:Panel ID="panelOld" runat="server"><p>原密码：<asp:TextBox ID="txtOldPassWord" runat="server" TextMode="Password" /></p></asp:Panel>
        <p>新密码：<asp:TextBox ID="txtNewPassWord" runat="server" TextMode="Password" />
          <asp:RegularExpressionValidator ID="valePassWordValue" runat="server" ControlToValidate="txtNewPassWord" ErrorMessage="密码格式不对" />
          <asp:RegularExpressionValidator ID="valeTransactionPassWord" runat="server" ControlToValidate="txtNewPassWord" ErrorMessage="密码格式不对" /></p>
        <p><asp:Button ID="btnEditPassWordOK" runat="server" Text="修改密码" /></p>
      </ContentTemplate>
    </ajaxToolkit:TabPanel>
    <ajaxToolkit:TabPanel ID="tabPanelAvaters" runat="server" HeaderText="头像">
      <ContentTemplate>
        <p><asp:Literal ID="lblshowNull" runat="server" Text="还没有头像" /> <Lanvoza:UserAvatar ID="userAvatar" runat="server" /></p>
        <p>启用头像：<UI:YesNoRadioButtonList ID="radlISopenAvaters" runat="server" /></p>
        <p>上传头像：<asp:FileUpload ID="uploadedAvatar" runat="server" /></p>
        <p><asp:Button ID="btnSaveChanage" runat="server" Text="保存头像" /></p>
      </ContentTemplate>
    </ajaxToolkit:TabPanel>
  </ajaxToolkit:TabContainer>
</div>
