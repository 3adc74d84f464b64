<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="managemembers">
  <h2>会员列表</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:MemberSearch ID="memberSearch" runat="server">
    <SkinTemplate>
      <p>
        会员名：<asp:TextBox ID="txtSearchText" runat="server" />
        会员等级：<Lanvoza:MemberRankDropDownList ID="rankList" runat="server" />
        账号状态：<Lanvoza:AccountStatusDropDownList ID="dropUserStateList" runat="server" />
        每页显示：<Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" />
        <asp:Button ID="btnSearchButton" runat="server" Text="查询" />
      </p>
    </SkinTemplate>
  </Lanvoza:MemberSearch>
  <Lanvoza:CustomGridView ID="grdMemberList" runat="server" AutoGenerateColumns="false" DataKeyNames="hi_UserId" EmptyDataText="没有找到符合条件的会员">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="会员名" DataField="UserName" />
      <asp:BoundField HeaderText="真实姓名" DataField="RealName" />
      <asp:BoundField HeaderText="电子邮件" DataField="Email" />
      <asp:BoundField HeaderText="注册时间" DataField="CreateDate" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:BoundField HeaderText="最后登录" DataField="LastLoginDate" DataFormatString="{0:yyyy-MM-dd}" />
      <Lanvoza:DropdownColumn HeaderText="会员等级" DataField="UserRank" />
      <asp:HyperLinkField HeaderText="操作" Text="编辑" DataNavigateUrlFields="hi_UserId" DataNavigateUrlFormatString="/admin/member/EditMember.aspx?userId={0}" />
      <asp:HyperLinkField Text="账户" DataNavigateUrlFields="hi_UserId" DataNavigateUrlFormatString="/admin/member/AccountSummarys.aspx?userId={0}" />
      <asp:HyperLinkField Text="加款" DataNavigateUrlFields="hi_UserId" DataNavigateUrlFormatString="/admin/member/ReCharge.aspx?userId={0}" />
      <asp:TemplateField>
        <ItemTemplate><a href="javascript:ToAgent('<%# Eval("hi_UserId") %>');">升级为代理商</a></ItemTemplate>
      </asp:TemplateField>
      <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </Lanvoza:CustomGridView>
  <p>
    <asp:Button ID="lkbtnSave" runat="server" Text="保存会员等级" />
    <asp:Button ID="lkbDelectCheck" runat="server" Text="删除" />
  </p>
  <UI:Pager ID="pager" runat="server" />
  <p>
    导出字段：<Lanvoza:ExportFieldsCheckBoxList ID="exportFieldsCheckBoxList" runat="server" />
    导出格式：<Lanvoza:ExportFormatRadioButtonList ID="exportFormatRadioButtonList" runat="server" />
  </p>
  <UI:Dialog ID="dlgToAgent" runat="server" Title="升级为代理商">
    <Content>
      代理商等级：<Lanvoza:AgentialRankDropDownList ID="dropAgent" runat="server" AllowNull="false" />
      到期时间：<Lanvoza:WebCalendar ID="calendrExpires" runat="server" />
      <asp:TextBox ID="txtUserId" runat="server" style="display:none" />
      <asp:Button ID="btnToAgent" runat="server" Text="确定" />
      <asp:Button ID="btnExport" runat="server" Text="导出" />
    </Content>
  </UI:Dialog>
  <script type="text/javascript">
    function ToAgent(userId) {
      document.querySelector("input[id$='txtUserId']").value = userId;
      dlgToAgent.show();
    }
  </script>
</div>
