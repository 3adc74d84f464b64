<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<div class="editfeefree">
  <h2>编辑免费用促销</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:PromoteView ID="editpromoteSales" runat="server" SkinName="Admin/Skin-PromoteView.ascx" />
  <Lanvoza:FeeFreeView ID="editFeeFree" runat="server" SkinName="Admin/Skin-FeeFreeView.ascx" />
  <p><asp:Button ID="btnEditFeeFree" runat="server" Text="保存" /></p>
</div>
