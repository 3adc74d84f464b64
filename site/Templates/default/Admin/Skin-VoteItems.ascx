<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="voteitems">
  <h2><asp:Label ID="lblVoteName" runat="server" /></h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <asp:GridView ID="grdVoteItem" runat="server" AutoGenerateColumns="false" DataKeyNames="VoteItemId" EmptyDataText="还没有投票选项">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:TemplateField HeaderText="选项">
        <ItemTemplate><%# Eval("VoteItemName") %></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="txtVoteItemName" runat="server" Text='<%# Lanvoza.SystemServices.Globals.HtmlDecode((string)Eval("VoteItemName")) %>' /></EditItemTemplate>
      </asp:TemplateField>
      <asp:BoundField HeaderText="票数" DataField="ItemCount" ReadOnly="true" />
      <asp:TemplateField HeaderText="比例">
        <ItemTemplate><asp:Label ID="lblPercentage" runat="server" Text='<%# Eval("Percentage") %>' /><asp:ImageButton ID="imgPercentage" runat="server" Visible="false" /></ItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate>
          <asp:LinkButton ID="lkbEdit" runat="server" CommandName="Edit" Text="编辑" />
          <asp:LinkButton ID="lkbDelete" runat="server" CommandName="Delete" Text="删除" />
        </ItemTemplate>
        <EditItemTemplate>
          <asp:LinkButton ID="lkbUpdate" runat="server" CommandName="Update" Text="保存" />
          <asp:LinkButton ID="lkbCancel" runat="server" CommandName="Cancel" Text="取消" />
        </EditItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
  <p><Lanvoza:ImageLinkButton ID="lkbDeleteCheck" runat="server" Text="删除选中" /></p>
  <h3><asp:Literal ID="litAddVoteItem" runat="server" Text="添加投票选项" /><asp:Label ID="lblVoteItemId" runat="server" Visible="false" /></h3>
  <p>选项内容：<Lanvoza:DefaultButtonTextBox ID="txtAddVoteItemName" runat="server" /> <asp:Button ID="btnAddVoteItem" runat="server" Text="添加" /></p>
</div>
