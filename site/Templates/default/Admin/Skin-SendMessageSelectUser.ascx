<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="sendmessageselectuser">
  <h2>选择收件会员</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>
    会员名：<asp:TextBox ID="txtSearchUserName" runat="server" />
    会员等级：<Lanvoza:UserRankDropDownList ID="dropMemberRank" runat="server" />
    账号状态：<Lanvoza:AccountStatusDropDownList ID="AccountStatusDropDownList" runat="server" />
    每页显示：<Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" />
    <asp:Button ID="btnSearchButton" runat="server" Text="查询" />
  </p>
  <Lanvoza:CustomGridView ID="userList" runat="server" AutoGenerateColumns="false" DataKeyNames="hi_UserId" EmptyDataText="没有找到会员">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:TemplateField HeaderText="会员名">
        <ItemTemplate><asp:Label ID="lblUserId" runat="server" Text='<%# Eval("hi_UserId") %>' Visible="false" /><%# Eval("UserName") %></ItemTemplate>
      </asp:TemplateField>
      <asp:BoundField HeaderText="电子邮件" DataField="Email" />
    </Columns>
  </Lanvoza:CustomGridView>
  <UI:Pager ID="pager" runat="server" />
  <p><asp:Button ID="btnPreviousStep" runat="server" Text="上一步" /> <asp:Button ID="btnSendSelect" runat="server" Text="发送给选中会员" /> <asp:Button ID="btnSendAll" runat="server" Text="发送给全部会员" /></p>
</div>
