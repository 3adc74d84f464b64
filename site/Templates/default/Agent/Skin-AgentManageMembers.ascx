<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="../User/Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="managemembers">
  <h1>我的会员</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:AgentMemberSearch ID="agentMemberSearch" runat="server">
    <SkinTemplate>
      <p>
        会员名：<asp:TextBox ID="txtSearchText" runat="server" />
        账号状态：<Hi:AccountStatusDropDownList ID="dropUserStateList" runat="server" />
        每页显示：<Hi:PageSizeDropDownList ID="dropPageSize" runat="server" />
        <asp:Button ID="btnSearchButton" runat="server" Text="查询" />
      </p>
    </SkinTemplate>
  </Lanvoza:AgentMemberSearch>
  <Hi:CustomGridView ID="grdMemberList" runat="server" AutoGenerateColumns="false" DataKeyNames="UserId" EmptyDataText="没有找到符合条件的会员">
    <Columns>
      <Hi:CheckBoxColumn />
      <asp:BoundField HeaderText="会员名" DataField="Username" />
      <asp:BoundField HeaderText="真实姓名" DataField="RealName" />
      <asp:BoundField HeaderText="电子邮件" DataField="Email" />
      <asp:BoundField HeaderText="预付款" DataField="Balance" DataFormatString="{0:F2}" />
      <Hi:DropdownColumn HeaderText="会员等级" DataField="UserRank" DataTextField="Name" DataValueField="RankId" />
      <Hi:DropdownColumn HeaderText="价格模板" DataField="TempletId" DataTextField="Name" DataValueField="TempletId" />
      <asp:CommandField HeaderText="操作" ShowDeleteButton="true" DeleteText="删除" />
      <asp:TemplateField HeaderText="管理">
        <ItemTemplate>
          <a href="<%# Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentEditMember", Eval("UserId")) %>">编辑</a>
          <a href="<%# Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentBalanceToMember", Eval("UserId")) %>">转账</a>
          <a href="<%# Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentSearchMemberBalanceDetails", Eval("UserId")) %>">会员余额</a>
          <a href="<%# Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentSearchMemberBalanceDrawDetails", Eval("UserId")) %>">会员提现</a>
          <a href="<%# Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentSearchMemberBalanceFreezeDetails", Eval("UserId")) %>">会员冻结</a>
          <a href="<%# Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentSetProductMemberPrice", Eval("UserRank")) %>">等级价格</a>
          <a href="<%# Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentSetProductTempletPrice", Eval("TempletId")) %>">模板价格</a>
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </Hi:CustomGridView>
  <p>
    <asp:Button ID="lkbtnSave" runat="server" Text="保存会员等级" />
    <asp:Button ID="lkbDelectCheck" runat="server" Text="删除" />
  </p>
  <Hi:CurrentPage ID="currentPage" runat="server" />
  <UI:Pager ID="pager" runat="server" />
</div>
