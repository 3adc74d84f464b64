<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="addfeefree">
  <h2>添加免费用促销</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:PromoteView ID="addpromoteSales" runat="server" SkinName="Admin/Skin-PromoteView.ascx" />
  <Lanvoza:FeeFreeView ID="addFeeFree" runat="server" SkinName="Admin/Skin-FeeFreeView.ascx" />
  <p><asp:Button ID="btnAddFeeFree" runat="server" Text="添加" /></p>
</div>
