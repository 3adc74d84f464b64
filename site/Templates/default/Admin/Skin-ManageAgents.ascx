<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="manageagents">
  <h2>代理商列表</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:AgentSearch ID="agentSearch" runat="server">
    <SkinTemplate>
      <p>
        代理商名：<asp:TextBox ID="txtSearchText" runat="server" />
        代理商等级：<Lanvoza:AgentialRankDropDownList ID="drpAgentRankList" runat="server" />
        账号状态：<Lanvoza:AccountStatusDropDownList ID="dropUserStateList" runat="server" />
        每页显示：<Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" />
        <asp:Button ID="btnSearchButton" runat="server" Text="查询" />
      </p>
    </SkinTemplate>
  </Lanvoza:AgentSearch>
  <Lanvoza:CustomGridView ID="grdAgentList" runat="server" AutoGenerateColumns="false" DataKeyNames="hi_UserId" EmptyDataText="没有找到符合条件的代理商">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="代理商名" DataField="UserName" />
      <asp:BoundField HeaderText="真实姓名" DataField="RealName" />
      <asp:BoundField HeaderText="电子邮件" DataField="Email" />
      <asp:BoundField HeaderText="注册时间" DataField="CreateDate" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:BoundField HeaderText="最后登录" DataField="LastLoginDate" DataFormatString="{0:yyyy-MM-dd}" />
      <Lanvoza:DropdownColumn HeaderText="代理商等级" DataField="UserRank" />
      <asp:HyperLinkField HeaderText="操作" Text="编辑" DataNavigateUrlFields="hi_UserId" DataNavigateUrlFormatString="/admin/member/EditAgent.aspx?userId={0}" />
      <asp:HyperLinkField Text="账户" DataNavigateUrlFields="hi_UserId" DataNavigateUrlFormatString="/admin/member/AccountSummarys.aspx?userId={0}" />
      <asp:HyperLinkField Text="加款" DataNavigateUrlFields="hi_UserId" DataNavigateUrlFormatString="/admin/member/ReChargeForAgent.aspx?userId={0}" />
      <asp:HyperLinkField Text="提成记录" DataNavigateUrlFields="hi_UserId" DataNavigateUrlFormatString="/admin/member/DeductRequestDetails.aspx?userId={0}" />
      <asp:HyperLinkField Text="扣点记录" DataNavigateUrlFields="hi_UserId" DataNavigateUrlFormatString="/admin/member/DeductDetails.aspx?userId={0}" />
      <asp:HyperLinkField Text="会员等级" DataNavigateUrlFields="hi_UserId" DataNavigateUrlFormatString="/admin/member/KidMemberRanks.aspx?userId={0}" />
      <asp:HyperLinkField Text="价格模板" DataNavigateUrlFields="hi_UserId" DataNavigateUrlFormatString="/admin/product/AgentPriceTemplets.aspx?userId={0}" />
      <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </Lanvoza:CustomGridView>
  <p>
    <asp:Button ID="lkbtnSave" runat="server" Text="保存代理商等级" />
    <asp:Button ID="lkbDelectCheck" runat="server" Text="删除" />
  </p>
  <UI:Pager ID="pager" runat="server" />
  <p>
    导出字段：<Lanvoza:ExportFieldsCheckBoxList ID="exportFieldsCheckBoxList" runat="server" />
    导出格式：<Lanvoza:ExportFormatRadioButtonList ID="exportFormatRadioButtonList" runat="server" />
    <asp:Button ID="btnExport" runat="server" Text="导出" />
  </p>
</div>
