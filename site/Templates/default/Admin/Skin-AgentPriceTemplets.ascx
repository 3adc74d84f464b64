<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="agentpricetemplets">
  <h2>代理商价格模板：<asp:Literal ID="litAgent" runat="server" /></h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>
    模板名称：<Lanvoza:DefaultButtonTextBox ID="txtTempletName" runat="server" />
    每页显示：<Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" />
    <asp:Button ID="btnQueryAgentPriceTemplet" runat="server" Text="查询" />
  </p>
  <Lanvoza:CustomGridView ID="grdAgentPriceTemplet" runat="server" AutoGenerateColumns="false" DataKeyNames="TempletId" EmptyDataText="还没有价格模板">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:TemplateField HeaderText="模板名称">
        <ItemTemplate><%# Eval("Name") %></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="txtEditTempletName" runat="server" Text='<%# Eval("Name") %>' /></EditItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="备注">
        <ItemTemplate><%# Eval("Remark") %></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="txtEditTempletRemark" runat="server" Text='<%# Eval("Remark") %>' /></EditItemTemplate>
      </asp:TemplateField>
      <asp:HyperLinkField HeaderText="模板价格" Text="查看价格" DataNavigateUrlFields="TempletId" DataNavigateUrlFormatString="/admin/product/SetProductTempletPriceForAgent.aspx?templetId={0}" />
      <asp:HyperLinkField HeaderText="选项价格" Text="查看价格" DataNavigateUrlFields="TempletId" DataNavigateUrlFormatString="/admin/product/SetPLLTempletPricesForAgent.aspx?templetId={0}" />
      <asp:CommandField HeaderText="操作" ShowEditButton="true" EditText="编辑" UpdateText="保存" CancelText="取消" ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </Lanvoza:CustomGridView>
  <p><asp:LinkButton ID="lkbDeleteCheck" runat="server" Text="删除选中" /> <Lanvoza:CurrentPage ID="currentPage" runat="server" /></p>
  <UI:Pager ID="pager" runat="server" />
</div>
