<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="attributevalues">
  <h2><asp:Literal ID="lblAttribute" runat="server" /></h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <asp:GridView ID="grdAttributeValue" runat="server" AutoGenerateColumns="false" DataKeyNames="ListItemId" EmptyDataText="还没有属性值">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:TemplateField HeaderText="属性值">
        <ItemTemplate><%# Eval("DisplayName") %></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="txtDisplayName" runat="server" Text='<%# Eval("DisplayName") %>' /></EditItemTemplate>
      </asp:TemplateField>
      <asp:CommandField HeaderText="操作" ShowEditButton="true" EditText="编辑" UpdateText="保存" CancelText="取消" ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </asp:GridView>
  <p><asp:Button ID="lkbDelectCheck" runat="server" Text="删除选中" /></p>
  <p>属性值：<asp:TextBox ID="txtName" runat="server" /> <asp:Button ID="btnAdd" runat="server" Text="添加" /></p>
</div>
