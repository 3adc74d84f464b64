<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<div class="editdiscount">
  <h2>编辑打折促销</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:PromoteView ID="editpromoteSales" runat="server" SkinName="Admin/Skin-PromoteView.ascx" />
  <Lanvoza:DiscountView ID="editDiscount" runat="server" SkinName="Admin/Skin-DiscountView.ascx" />
  <p><asp:Button ID="btnSaveDiscount" runat="server" Text="保存" /></p>
</div>
