<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="referralmembers">
  <h1>我推荐的会员</h1>
  <Lanvoza:AgentMemberSearch ID="agentMemberSearch" runat="server">
    <SkinTemplate>
      <p>会员名：<asp:TextBox ID="txtSearchText" runat="server" /> <asp:Button ID="btnSearchButton" runat="server" Text="查询" /></p>
    </SkinTemplate>
  </Lanvoza:AgentMemberSearch>
  <Hi:CustomGridView ID="grdMemberList" runat="server" AutoGenerateColumns="false" EmptyDataText="没有推荐的会员">
    <Columns>
      <asp:BoundField HeaderText="会员名" DataField="Username" />
      <asp:BoundField HeaderText="电子邮件" DataField="Email" />
      <asp:BoundField HeaderText="注册时间" DataField="DateCreated" DataFormatString="{0:yyyy-MM-dd}" />
    </Columns>
  </Hi:CustomGridView>
  <Hi:CurrentPage ID="currentPage" runat="server" />
  <UI:Pager ID="pager" runat="server" />
</div>
