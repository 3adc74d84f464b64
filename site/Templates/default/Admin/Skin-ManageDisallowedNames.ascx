<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="managedisallowednames">
  <h2>禁用用户名</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <asp:GridView ID="grdDisallowedNames" runat="server" AutoGenerateColumns="false" EmptyDataText="没有禁用的用户名">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:TemplateField HeaderText="用户名">
        <ItemTemplate><asp:Label ID="lblName" runat="server" /></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="txtEditName" runat="server" /></EditItemTemplate>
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
  <p><asp:Button ID="lkbDeleteCheck" runat="server" Text="删除选中" /></p>
  <p>用户名：<asp:TextBox ID="txtName" runat="server" /> <asp:Button ID="btnCreate" runat="server" Text="添加" /></p>
</div>
