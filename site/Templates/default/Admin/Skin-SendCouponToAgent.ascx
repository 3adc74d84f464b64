<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="sendcoupontoagent">
  <h2>发送优惠券给代理商</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Hi:AgentSearch ID="agentSearch" runat="server">
    <SkinTemplate>
      <p>
        关键字：<asp:TextBox ID="txtSearchText" runat="server" />
        搜索用户名：<UI:YesNoRadioButtonList ID="radlSearchUsername" runat="server" RepeatLayout="Flow" />
        搜索电子邮件：<UI:YesNoRadioButtonList ID="radlSearchEmail" runat="server" RepeatLayout="Flow" />
      </p>
      <p>
        代理商等级：<Hi:AgentialRankDropDownList ID="drpAgentRankList" runat="server" />
        账号状态：<Lanvoza:AccountStatusDropDownList ID="dropUserStateList" runat="server" />
        余额：<asp:TextBox ID="txtMinBalance" runat="server" /> 至 <asp:TextBox ID="txtMaxBalance" runat="server" />
        每页显示：<Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" />
        <asp:Button ID="btnSearchButton" runat="server" Text="查询" />
      </p>
    </SkinTemplate>
  </Hi:AgentSearch>
  <Lanvoza:CustomGridView ID="grdAgentList" runat="server" AutoGenerateColumns="false" DataKeyNames="UserId" EmptyDataText="没有找到符合条件的代理商">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="代理商名" DataField="Username" />
      <asp:BoundField HeaderText="电子邮件" DataField="Email" />
    </Columns>
  </Lanvoza:CustomGridView>
  <p><Lanvoza:CurrentPage ID="currentPage" runat="server" /></p>
  <UI:Pager ID="pager" runat="server" />
  <p><asp:LinkButton ID="lbtnSendCouponToUser" runat="server" Text="发送给选中的代理商" /> <asp:LinkButton ID="lbtnSendCouponToSearchUser" runat="server" Text="发送给查询到的代理商" /></p>
</div>
