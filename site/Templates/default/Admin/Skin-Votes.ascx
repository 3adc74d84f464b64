<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="votes">
  <h2>投票调查</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>
    投票名称：<Lanvoza:DefaultButtonTextBox ID="txtVoteName" runat="server" />
    每页显示：<Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" />
    <asp:Button ID="btnQueryVote" runat="server" Text="查询" />
  </p>
  <asp:DataList ID="dlstVote" runat="server" DataKeyField="VoteId">
    <ItemTemplate>
      <p>
        <asp:CheckBox ID="checkboxCol" runat="server" />
        <strong><%# Eval("VoteName") %></strong>（最多可选 <%# Eval("MaxCheck") %> 项，<%# (bool)Eval("IsBackup") ? "默认投票" : "" %>）
        <asp:LinkButton ID="lkbIsBackup" runat="server" CommandName="IsBackup" Text="设为默认" />
        <asp:LinkButton ID="lkbEdit" runat="server" CommandName="Edit" Text="编辑" />
        <asp:LinkButton ID="lkbDelete" runat="server" CommandName="Delete" Text="删除" />
        <a href='/admin/store/VoteItems.aspx?VoteId=<%# Eval("VoteId") %>'>投票选项</a>
      </p>
      <asp:GridView ID="grdVoteItem" runat="server" AutoGenerateColumns="false">
        <Columns>
          <asp:BoundField HeaderText="选项" DataField="VoteItemName" />
          <asp:BoundField HeaderText="票数" DataField="ItemCount" />
          <asp:BoundField HeaderText="比例(%)" DataField="Percentage" />
        </Columns>
      </asp:GridView>
    </ItemTemplate>
    <EditItemTemplate>
      <p>
        投票名称：<asp:TextBox ID="txtVoteName" runat="server" Text='<%# Eval("VoteName") %>' />
        最多可选：<asp:TextBox ID="txtMaxCheck" runat="server" Text='<%# Eval("MaxCheck") %>' />
        <asp:LinkButton ID="lkbUpdate" runat="server" CommandName="Update" Text="保存" />
        <asp:LinkButton ID="lkbCancel" runat="server" CommandName="Cancel" Text="取消" />
      </p>
    </EditItemTemplate>
  </asp:DataList>
  <p><Lanvoza:ImageLinkButton ID="lkbDeleteCheck" runat="server" Text="删除选中" /> 第 <Lanvoza:CurrentPage ID="currentPage" runat="server" /> 页</p>
  <UI:Pager ID="pager" runat="server" />
  <h3><asp:Literal ID="litAddVote" runat="server" Text="添加投票" /><asp:Label ID="lblVoteId" runat="server" Visible="false" /></h3>
  <p>投票名称：<Lanvoza:DefaultButtonTextBox ID="txtAddVoteName" runat="server" /></p>
  <p>默认投票：<asp:CheckBox ID="checkIsBackup" runat="server" /></p>
  <p>最多可选：<asp:TextBox ID="txtMaxCheck" runat="server" /></p>
  <p>投票选项（每行一项）：<asp:TextBox ID="txtValues" runat="server" TextMode="MultiLine" /></p>
  <p><asp:Button ID="btnAddVote" runat="server" Text="添加" /></p>
</div>
