<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="sendcoupontousersforagent">
  <h2>发送优惠券给代理商的会员</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>
    代理商名：<asp:TextBox ID="txtAgentName" runat="server" />
    会员名：<asp:TextBox ID="txtUserName" runat="server" />
    账号状态：<Lanvoza:AccountStatusDropDownList ID="dropUserStateList" runat="server" />
    每页显示：<Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" />
    <asp:Button ID="btnSearchButton" runat="server" Text="查询" />
  </p>
  <Lanvoza:CustomGridView ID="grdMemberList" runat="server" AutoGenerateColumns="false" DataKeyNames="hi_UserId" EmptyDataText="没有找到符合条件的会员">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="会员名" DataField="UserName" />
      <asp:BoundField HeaderText="真实姓名" DataField="RealName" />
      <asp:BoundField HeaderText="电子邮件" DataField="Email" />
      <Lanvoza:DropdownColumn HeaderText="会员等级" DataField="UserRank" />
    </Columns>
  </Lanvoza:CustomGridView>
  <UI:Pager ID="pager" runat="server" />
  <p><asp:LinkButton ID="lbtnSendCouponToUser" runat="server" Text="发送给选中的会员" /> <asp:LinkButton ID="lbtnSendCouponToSearchUser" runat="server" Text="发送给查询到的会员" /></p>
</div>
