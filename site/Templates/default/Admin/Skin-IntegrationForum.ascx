<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="integrationforum">
  <h2>论坛整合</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:CustomGridView ID="grdIntegrationForumList" runat="server" AutoGenerateColumns="false" DataKeyNames="IntegrationForumId" EmptyDataText="没有可整合的论坛">
    <Columns>
      <asp:BoundField HeaderText="论坛" DataField="IntegrationForumName" />
      <asp:BoundField HeaderText="程序" DataField="ApplicationName" />
      <asp:CheckBoxField HeaderText="启用" DataField="IsOff" />
      <asp:TemplateField HeaderText="操作"><ItemTemplate><asp:LinkButton ID="lkbEdit" runat="server" CommandName="Edit" Text="设置" /></ItemTemplate></asp:TemplateField>
    </Columns>
  </Lanvoza:CustomGridView>
</div>
