<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="managehotkeywords">
  <h2>热门关键字</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:CustomGridView ID="grdHotKeywords" runat="server" AutoGenerateColumns="false" DataKeyNames="Hid" EmptyDataText="还没有热门关键字">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:TemplateField HeaderText="关键字">
        <ItemTemplate><%# Eval("Keywords") %></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="txtKeyword" runat="server" Text='<%# Eval("Keywords") %>' /></EditItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="排序">
        <ItemTemplate>
          <asp:LinkButton ID="btnRise" runat="server" CommandName="Rise" Text="上移" />
          <asp:LinkButton ID="btnFall" runat="server" CommandName="Fall" Text="下移" />
        </ItemTemplate>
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
  </Lanvoza:CustomGridView>
  <p><asp:Button ID="lkbDelectCheck" runat="server" Text="删除选中" /></p>
  <p>关键字：<asp:TextBox ID="txtHotKeywords" runat="server" /> <asp:Button ID="btnSubmitHotkeyword" runat="server" Text="添加" /> <asp:Button ID="btnCancel" runat="server" Text="取消" /></p>
</div>
