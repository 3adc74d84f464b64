<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="manageleavecomments">
  <h2>客户留言</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p><asp:RadioButton ID="radiobtnOpenLeave" runat="server" GroupName="leave" Text="开启留言" /> <asp:RadioButton ID="radiobtnCloseLeave" runat="server" GroupName="leave" Text="关闭留言" /></p>
  <div id="divLeaveComments" runat="server">
    <UI:CallBack ID="CB_dlstLeaveComments" runat="server">
      <Content>
        <UI:TemplatedList ID="dlstLeaveComments" runat="server" DataKeyField="LeaveId">
          <ItemTemplate>
            <p><strong><%# Eval("Title") %></strong>（<%# Eval("UserName") %>，<%# Eval("PublishDate", "{0:yyyy-MM-dd HH:mm}") %>）
              <a href="javascript:ReplyLeaveComment('<%# Eval("LeaveId") %>');">回复</a>
              <a href="javascript:CB_dlstLeaveComments.callback('LeaveDelete', '<%# Eval("LeaveId") %>');">删除</a></p>
            <p><%# Eval("PublishContent") %></p>
            <asp:Repeater ID="rptReplys" runat="server" DataSource='<%# ((System.Data.DataRowView)Container.DataItem).CreateChildView("LeaveCommentReplys") %>'>
              <ItemTemplate>
                <p>回复：<%# Eval("ReplyTitle") %> <%# Eval("ReplyContent") %>
                  <a href="javascript:CB_dlstLeaveComments.callback('ReplyDelete', '<%# Eval("ReplyId") %>');">删除回复</a></p>
              </ItemTemplate>
            </asp:Repeater>
          </ItemTemplate>
        </UI:TemplatedList>
      </Content>
    </UI:CallBack>
    <UI:CallBack ID="CB_Pager" runat="server" />
    <UI:Pager ID="pager" runat="server" />
  </div>
  <UI:Dialog ID="DialogLeaveComment" runat="server" Title="回复留言">
    <Content>
      <input type="text" id="txtLeaveId" runat="server" />
      <p>标题：<input type="text" id="txtReplyTitle" /></p>
      <p>内容：<textarea id="txtReplyContent" rows="5" cols="40"></textarea></p>
      <p><input type="button" value="回复" onclick="ReplyLeaveCommentSubmit();" /></p>
    </Content>
  </UI:Dialog>
  <script type="text/javascript">
    function ReplyLeaveComment(leaveId) {
      document.querySelector("input[id$='txtLeaveId']").value = leaveId;
      DialogLeaveComment.show();
    }
    // Calls the list back with the leave id, the reply's title and its content.
    function ReplyLeaveCommentSubmit() {
      CB_dlstLeaveComments.callback("ReplyRefer", document.querySelector("input[id$='txtLeaveId']").value,
        document.getElementById("txtReplyTitle").value, document.getElementById("txtReplyContent").value);
      DialogLeaveComment.close();
    }
  </script>
</div>
