<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="adddiscount">
  <h2>添加打折促销</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:PromoteView ID="addpromoteSales" runat="server" SkinName="Admin/Skin-PromoteView.ascx" />
  <Lanvoza:DiscountView ID="addDiscount" runat="server" SkinName="Admin/Skin-DiscountView.ascx" />
  <p><asp:Button ID="btnAddDiscount" runat="server" Text="添加" /></p>
</div>
