<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="emailtemplets">
  <h2>邮件模板</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:CustomGridView ID="grdEmailTemplets" runat="server" AutoGenerateColumns="false" EmptyDataText="没有邮件模板">
    <Columns>
      <asp:BoundField HeaderText="邮件类型" DataField="EmailType" />
      <asp:BoundField HeaderText="邮件标题" DataField="Subject" />
      <asp:HyperLinkField HeaderText="操作" Text="编辑" DataNavigateUrlFields="EmailType" DataNavigateUrlFormatString="/admin/tools/EditEmailTemplet.aspx?emailType={0}" />
    </Columns>
  </Lanvoza:CustomGridView>
</div>
