<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="editmember">
  <h2>编辑会员</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <UI:TabStrip ID="tabs" runat="server">
    <Tabs>
      <UI:TabStripTab runat="server" Title="账号信息">
        <table>
          <tr><td>用户名：</td><td><asp:Literal ID="lblLoginNameValue" runat="server" /></td></tr>
          <tr ID="htmTrUserLink" runat="server"><td>推荐链接：</td><td><asp:Literal ID="lblUserLink" runat="server" /></td></tr>
          <tr><td>注册时间：</td><td><Lanvoza:FormatedTimeLabel ID="lblRegsTimeValue" runat="server" /></td></tr>
          <tr><td>最后登录：</td><td><Lanvoza:FormatedTimeLabel ID="lblLastLoginTimeValue" runat="server" /></td></tr>
          <tr><td>消费总额：</td><td><asp:Literal ID="lblTotalAmountValue" runat="server" /></td></tr>
          <tr><td>会员等级：</td><td><Lanvoza:MemberRankDropDownList ID="drpMemberRankList" runat="server" /></td></tr>
          <tr><td>模板：</td><td><Lanvoza:ThemeDropDownList ID="themeList" runat="server" /></td></tr>
          <tr><td>账号状态：</td><td><Lanvoza:AccountStatusDropDownList ID="dropAccountList" runat="server" /></td></tr>
        </table>
        <p><asp:Button ID="btnEditManagerAccount" runat="server" Text="保存账号信息" /> <asp:LinkButton ID="lkbtnReturn" runat="server" Text="返回" /></p>
      </UI:TabStripTab>
      <UI:TabStripTab runat="server" Title="个人资料">
        <table>
          <tr><td>真实姓名：</td><td><asp:TextBox ID="txtRealName" runat="server" /></td></tr>
          <tr><td>性别：</td><td><Lanvoza:GenderRadioButtonList ID="gender" runat="server" /></td></tr>
          <tr><td>生日：</td><td><Lanvoza:WebCalendar ID="calBirthday" runat="server" /></td></tr>
          <tr><td>电子邮件：</td><td><asp:TextBox ID="txtprivateEmail" runat="server" /></td></tr>
          <tr><td>所在地区：</td><td><Lanvoza:RegionSelector ID="rsddlRegion" runat="server" /></td></tr>
          <tr><td>详细地址：</td><td><asp:TextBox ID="txtAddress" runat="server" /></td></tr>
          <tr><td>QQ：</td><td><asp:TextBox ID="txtQQ" runat="server" /></td></tr>
          <tr><td>MSN：</td><td><asp:TextBox ID="txtMSN" runat="server" /></td></tr>
          <tr><td>电话：</td><td><asp:TextBox ID="txtTel" runat="server" /></td></tr>
          <tr><td>手机：</td><td><asp:TextBox ID="txtCellPhone" runat="server" /></td></tr>
        </table>
        <p><asp:Button ID="btnEditProfile" runat="server" Text="保存个人资料" /> <asp:LinkButton ID="lkbtnReturn1" runat="server" Text="返回" /></p>
      </UI:TabStripTab>
      <UI:TabStripTab runat="server" Title="安全设置">
        <asp:Panel ID="panelOld" runat="server"><p>原登录密码：<asp:TextBox ID="txtOldPassWord" runat="server" TextMode="Password" /></p></asp:Panel>
        <p>新登录密码：<asp:TextBox ID="txtNewPassWord" runat="server" TextMode="Password" /> <asp:Button ID="btnEditPassWordOK" runat="server" Text="修改登录密码" /></p>
        <asp:Panel ID="panelOldTran" runat="server"><p>原交易密码：<asp:TextBox ID="txtOldTranPassWord" runat="server" TextMode="Password" /></p></asp:Panel>
        <p>新交易密码：<asp:TextBox ID="txtTransactionPassWord" runat="server" TextMode="Password" />
          确认交易密码：<asp:TextBox ID="txtTransactionPassWordCompare" runat="server" TextMode="Password" />
          <asp:Button ID="btnEditTransactionPassWord" runat="server" Text="修改交易密码" /></p>
        <p><asp:LinkButton ID="lkbtnReturn2" runat="server" Text="返回" /></p>
      </UI:TabStripTab>
    </Tabs>
  </UI:TabStrip>
</div>
