<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="addsampleexpresstemplate">
  <h2>添加快递单模板</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>快递单名称：<asp:TextBox ID="txtExpressName" runat="server" /></p>
  <p><asp:Button ID="btnSave" runat="server" Text="保存" /></p>
</div>
