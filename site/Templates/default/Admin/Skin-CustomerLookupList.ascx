<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="customerlookuplist">
  <h2>商品选项：<asp:Literal ID="lblProductTemplet" runat="server" /></h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>
    选项名称：<Lanvoza:DefaultButtonTextBox ID="txtLookupListName" runat="server" />
    每页显示：<Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" />
    <asp:Button ID="btnQueryCustomerLookupList" runat="server" Text="查询" />
  </p>
  <Lanvoza:CustomGridView ID="grdCustomerLookupList" runat="server" AutoGenerateColumns="false" DataKeyNames="CLListId" EmptyDataText="还没有商品选项">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:TemplateField HeaderText="选项名称">
        <ItemTemplate><%# Eval("Name") %></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="txtEditLookupListName" runat="server" Text='<%# Eval("Name") %>' /></EditItemTemplate>
      </asp:TemplateField>
      <asp:HyperLinkField HeaderText="选项值" Text="管理选项值" DataNavigateUrlFields="CLListId" DataNavigateUrlFormatString="/admin/member/CustomerLookupItem.aspx?cLListId={0}" />
      <asp:CommandField HeaderText="操作" ShowEditButton="true" EditText="编辑" UpdateText="保存" CancelText="取消" ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </Lanvoza:CustomGridView>
  <p><asp:LinkButton ID="lkbDeleteCheck" runat="server" Text="删除选中" /> <Lanvoza:CurrentPage ID="currentPage" runat="server" /></p>
  <UI:Pager ID="pager" runat="server" />
  <p>选项名称：<Lanvoza:DefaultButtonTextBox ID="txtAddLookupListName" runat="server" /> <asp:Button ID="btnAddCustomerLookupList" runat="server" Text="添加" /></p>
</div>
