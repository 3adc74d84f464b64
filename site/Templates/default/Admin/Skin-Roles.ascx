<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="roles">
  <h2>部门管理</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <asp:GridView ID="grdGroupList" runat="server" AutoGenerateColumns="false" DataKeyNames="RoleID" EmptyDataText="还没有部门">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:TemplateField HeaderText="部门名称">
        <ItemTemplate><asp:Label ID="lblRoleName" runat="server" Text='<%# Eval("Name") %>' /></ItemTemplate>
        <EditItemTemplate><asp:Label ID="lblRoleName" runat="server" Text='<%# Eval("Name") %>' Visible="false" /><asp:TextBox ID="txtRoleNames" runat="server" Text='<%# Eval("Name") %>' /></EditItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="部门描述">
        <ItemTemplate><%# Eval("Description") %></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="txtRoleDescription" runat="server" Text='<%# Eval("Description") %>' /></EditItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate>
          <asp:LinkButton ID="lkbUserInRoles" runat="server" CommandName="UserInRoles" Text="部门员工" />
          <asp:LinkButton ID="lkbPermissions" runat="server" CommandName="editRolesPermissions" Text="部门权限" />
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
  <p><asp:Button ID="lkbtnDeleteCheck" runat="server" Text="删除选中" /></p>
  <h3>添加部门</h3>
  <p>部门名称：<asp:TextBox ID="txtRoleName" runat="server" /></p>
  <p>部门描述：<asp:TextBox ID="txtRoleDesc" runat="server" /></p>
  <p><asp:Button ID="btnSubmitRoles" runat="server" Text="添加" /></p>
</div>
