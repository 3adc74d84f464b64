<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="manageleavecomments">
  <h2>客户留言</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p><asp:RadioButton ID="radiobtnOpenLeave" runat="server" GroupName="leave" Text="开启留言" /> <asp:RadioButton ID="radiobtnCloseLeave" runat="server" GroupName="leave" Text="关闭留言" /></p>
  <div id="divLeaveComments" runat="server">
    <UI:CallBack ID="CB_dlstLeaveComments" runat="server" />
    <UI:TemplatedList ID="dlstLeaveComments" runat="server" DataKeyField="LeaveId">
      <ItemTemplate>
        <p><strong><%# Eval("Title") %></strong>（<%# Eval("UserName") %>，<%# Eval("PublishDate", "{0:yyyy-MM-dd HH:mm}") %>）</p>
        <p><%# Eval("PublishContent") %></p>
      </ItemTemplate>
    </UI:TemplatedList>
    <UI:CallBack ID="CB_Pager" runat="server" />
    <UI:Pager ID="pager" runat="server" />
  </div>
  <UI:Dialog ID="DialogLeaveComment" runat="server" Title="回复留言">
    <Content>
      <input type="text" id="txtLeaveId" runat="server" />
    </Content>
  </UI:Dialog>
</div>
