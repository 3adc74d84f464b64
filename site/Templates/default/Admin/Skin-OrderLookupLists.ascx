<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<div class="orderlookuplists">
  <h2>订单选项</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <asp:GridView ID="grdOrderLookupList" runat="server" AutoGenerateColumns="false" DataKeyNames="LookupListId" EmptyDataText="还没有订单选项">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:TemplateField HeaderText="选项名称">
        <ItemTemplate><%# Eval("Name") %></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="txtLookupListName" runat="server" Text='<%# Eval("Name") %>' /></EditItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="选择方式">
        <ItemTemplate><%# Eval("SelectMode") %></ItemTemplate>
        <EditItemTemplate><Hi:SelectModeDropDownList ID="dropEditSelectMode" runat="server" /></EditItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="说明">
        <ItemTemplate><%# Eval("Description") %></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="txtEditDescription" runat="server" Text='<%# Eval("Description") %>' /></EditItemTemplate>
      </asp:TemplateField>
      <asp:HyperLinkField HeaderText="选项内容" Text="选项内容" DataNavigateUrlFields="LookupListId" DataNavigateUrlFormatString="/admin/sales/OrderLookupItems.aspx?ListId={0}" />
      <asp:CommandField HeaderText="操作" ShowEditButton="true" EditText="编辑" UpdateText="保存" CancelText="取消" ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </asp:GridView>
  <p><asp:Button ID="lkbDelectCheck" runat="server" Text="删除" /></p>
  <p>选项名称：<asp:TextBox ID="txtListName" runat="server" /> 选择方式：<Hi:SelectModeDropDownList ID="dropSelectMode" runat="server" />
    说明：<asp:TextBox ID="txtDescription" runat="server" /> <asp:Button ID="btnCreateOK" runat="server" Text="添加" /></p>
</div>
