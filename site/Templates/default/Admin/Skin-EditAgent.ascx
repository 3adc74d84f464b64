<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="editagent">
  <h2>编辑代理商</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <UI:TabStrip ID="tabs" runat="server">
    <Tabs>
      <UI:TabStripTab runat="server" Title="账号信息">
        <table>
          <tr><td>用户名：</td><td><asp:Literal ID="lblLoginNameValue" runat="server" /></td></tr>
          <tr><td>代理链接：</td><td><asp:Literal ID="lblAgentLink" runat="server" /></td></tr>
          <tr><td>注册时间：</td><td><Lanvoza:FormatedTimeLabel ID="lblRegsTimeValue" runat="server" /></td></tr>
          <tr><td>最后登录：</td><td><Lanvoza:FormatedTimeLabel ID="lblLastLoginTimeValue" runat="server" /></td></tr>
          <tr><td>最后访问：</td><td><Lanvoza:FormatedTimeLabel ID="lblLastVisitTimeValue" runat="server" /></td></tr>
          <tr><td>代理商等级：</td><td><Lanvoza:AgentialRankDropDownList ID="drpAgentRankList" runat="server" /></td></tr>
          <tr><td>到期时间：</td><td><Lanvoza:WebCalendar ID="calExpires" runat="server" /></td></tr>
          <tr><td>绑定独立域名：</td><td><UI:YesNoRadioButtonList ID="radlIsUrlBindApproved" runat="server" /> <asp:TextBox ID="txtSiteUrl" runat="server" /></td></tr>
          <tr><td>账号状态：</td><td><Lanvoza:AccountStatusDropDownList ID="dropAccountList" runat="server" /></td></tr>
        </table>
        <p><asp:Button ID="btnEditManagerAccount" runat="server" Text="保存账号信息" /></p>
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
        <p><asp:Button ID="btnEditProfile" runat="server" Text="保存个人资料" /></p>
      </UI:TabStripTab>
      <UI:TabStripTab runat="server" Title="安全设置">
        <asp:Panel ID="panelOld" runat="server"><p>原登录密码：<asp:TextBox ID="txtOldPassWord" runat="server" TextMode="Password" /></p></asp:Panel>
        <p>新登录密码：<asp:TextBox ID="txtNewPassWord" runat="server" TextMode="Password" /> <asp:Button ID="btnEditPassWordOK" runat="server" Text="修改登录密码" /></p>
        <asp:Panel ID="panelOldTran" runat="server"><p>原交易密码：<asp:TextBox ID="txtOldTranPassWord" runat="server" TextMode="Password" /></p></asp:Panel>
        <p>新交易密码：<asp:TextBox ID="txtTransactionPassWord" runat="server" TextMode="Password" />
          确认交易密码：<asp:TextBox ID="txtTransactionPassWordCompare" runat="server" TextMode="Password" />
          <asp:Button ID="btnEditTransactionPassWord" runat="server" Text="修改交易密码" /></p>
      </UI:TabStripTab>
      <UI:TabStripTab runat="server" Title="会员等级">
        <asp:GridView ID="grdKidMemberRankList" runat="server" AutoGenerateColumns="false" DataKeyNames="RankId" EmptyDataText="还没有会员等级">
          <Columns>
            <asp:BoundField HeaderText="等级名称" DataField="Name" HtmlEncode="false" />
            <asp:BoundField HeaderText="积分" DataField="Point" />
            <asp:TemplateField HeaderText="默认">
              <ItemTemplate><asp:LinkButton ID="lkbDefault" runat="server" CommandName="SetYesOrNo" Text='<%# (bool)Eval("IsDefault") ? "是" : "设为默认" %>' /></ItemTemplate>
            </asp:TemplateField>
          </Columns>
        </asp:GridView>
      </UI:TabStripTab>
      <UI:TabStripTab runat="server" Title="代理商模板">
        <asp:DataList ID="dtManageThemes" runat="server" RepeatColumns="4">
          <ItemTemplate>
            <Lanvoza:DisplayThemesImages ID="themeImg" runat="server" ThemeName='<%# Eval("ThemeName") %>' Src='<%# Eval("ThemeImgUrl") %>' />
            <asp:CheckBox ID="rbCheckThemes" runat="server" Text='<%# Eval("Name") %>' />
          </ItemTemplate>
        </asp:DataList>
        <p><asp:Button ID="btnManageThemesOK" runat="server" Text="保存模板" /></p>
      </UI:TabStripTab>
    </Tabs>
  </UI:TabStrip>
</div>
