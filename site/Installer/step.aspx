<%@ Page Language="C#" AutoEventWireup="true" Inherits="Lanvoza.Web.Site.Installer.step" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>安装向导</title></head>
<body>
<form id="form1" runat="server">
  <h1><asp:Literal ID="label1" runat="server" Text="安装向导" /></h1>
  <p><asp:Literal ID="Literal5" runat="server" Text="请按步骤填写以下信息。" /></p>
  <asp:Wizard ID="wizardInstaller" runat="server" DisplaySideBar="false" OnNextButtonClick="wizardInstaller_NextButtonClick" OnFinishButtonClick="wizardInstaller_FinishButtonClick"
      StartNextButtonText="下一步" StepNextButtonText="下一步" StepPreviousButtonText="上一步" FinishCompleteButtonText="完成" FinishPreviousButtonText="上一步">
    <WizardSteps>
      <asp:WizardStep ID="WizardStep1" runat="server" Title="数据库" AllowReturn="false">
        <asp:Label ID="lblErrMessage" runat="server" Visible="false" ForeColor="Red" />
        <h2><asp:Literal ID="Literal12" runat="server" Text="第一步：数据库设置" /></h2>
        <p><asp:Literal ID="Literal13" runat="server" Text="请填写数据库服务器的连接信息。" /></p>
        <p><asp:Literal ID="lbldbServer" runat="server" Text="服务器：" /><asp:TextBox ID="txtdbServer" runat="server" Text="127.0.0.1" /></p>
        <p><asp:Literal ID="literalPort" runat="server" Text="端口：" /><asp:TextBox ID="txtdbPort" runat="server" Text="1433" /></p>
        <p><asp:Literal ID="lbldbName" runat="server" Text="数据库名：" /><asp:TextBox ID="txtdbName" runat="server" /></p>
        <p><asp:Literal ID="lbldblogin" runat="server" Text="登录名：" /><asp:TextBox ID="txtdbLogin" runat="server" /></p>
        <p><asp:Literal ID="lbldbpasword" runat="server" Text="密码：" /><asp:TextBox ID="txtdbPassWord" runat="server" TextMode="Password" /><asp:Literal ID="litPassword" runat="server" Visible="false" /></p>
      </asp:WizardStep>
      <asp:WizardStep ID="WizardStep2" runat="server" Title="网店" AllowReturn="false">
        <asp:Label ID="litSetpErrorMessage" runat="server" Visible="false" ForeColor="Red" />
        <h2><asp:Literal ID="Literal14" runat="server" Text="第二步：管理员与网店信息" /></h2>
        <p><asp:Literal ID="Literal15" runat="server" Text="请设置管理员帐号和网店的基本信息。" /></p>
        <p><asp:Literal ID="lblUserName" runat="server" Text="管理员用户名：" /><asp:TextBox ID="txtUserName" runat="server" /></p>
        <p><asp:Literal ID="Literal4" runat="server" Text="电子邮件：" /><asp:TextBox ID="txtEmail" runat="server" /></p>
        <p><asp:Literal ID="lblPwd" runat="server" Text="密码：" /><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
        <p><asp:Literal ID="lblPwdAgain" runat="server" Text="确认密码：" /><asp:TextBox ID="txtPasswordCompare" runat="server" TextMode="Password" /></p>
        <p><asp:Literal ID="Literal2" runat="server" Text="默认货币：" /><Hi:SupportedCurrencyDropDownList ID="dropCurrency" runat="server" /></p>
        <p><asp:Literal ID="Literal16" runat="server" Text="安装演示数据：" /><asp:CheckBox ID="chkSample" runat="server" /></p>
        <p><asp:Literal ID="Literal17" runat="server" Text="网店信息" /></p>
        <p><asp:Literal ID="Literal1" runat="server" Text="网店名称：" /><asp:TextBox ID="txtSiteName" runat="server" /></p>
        <p><asp:Literal ID="Literal3" runat="server" Text="网店描述：" /><asp:TextBox ID="txtDesciption" runat="server" TextMode="MultiLine" /></p>
      </asp:WizardStep>
      <asp:WizardStep ID="WizardStep3" runat="server" Title="完成" StepType="Finish">
        <asp:Panel ID="pnlDown" runat="server">
          <p><asp:Literal ID="Literal6" runat="server" Text="安装已完成，但无法写入配置文件。" /></p>
          <p><asp:Literal ID="litFileCanWrite" runat="server" Visible="false" Text="请下载 web.config 并用它替换网站根目录下的同名文件。" /></p>
          <asp:Button ID="btnDownConfig" runat="server" Visible="false" Text="下载配置文件" OnClick="btnDownConfig_Click" />
        </asp:Panel>
        <asp:Panel ID="pnlCreate" runat="server">
          <h2><asp:Literal ID="Literal7" runat="server" Text="安装成功" /></h2>
          <p><asp:Literal ID="Literal8" runat="server" Text="网店已创建完成。" /></p>
          <p><asp:Literal ID="Literal9" runat="server" Text="为安全起见，请删除网站根目录下的 Installer 文件夹。" /></p>
          <p><asp:Literal ID="Literal10" runat="server" Text="管理后台：" /><a href="../Admin/">Admin</a></p>
          <p><asp:Literal ID="Literal11" runat="server" Text="点击“完成”进入网店首页。" /></p>
        </asp:Panel>
      </asp:WizardStep>
    </WizardSteps>
  </asp:Wizard>
</form>
</body>
</html>
