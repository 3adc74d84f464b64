<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="systemlogs">
  <h2>系统日志</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:CustomGridView ID="grdSystemLogs" runat="server" AutoGenerateColumns="false" EmptyDataText="没有系统日志">
    <Columns>
      <asp:BoundField HeaderText="时间" DataField="EventDate" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
      <asp:BoundField HeaderText="类型" DataField="EventType" />
      <asp:BoundField HeaderText="分类" DataField="Category" />
      <asp:BoundField HeaderText="内容" DataField="Message" />
    </Columns>
  </Lanvoza:CustomGridView>
</div>
