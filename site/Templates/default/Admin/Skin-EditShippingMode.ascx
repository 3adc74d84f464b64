<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="editshippingmode">
  <h2>编辑配送方式</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:ShippingModesView ID="shippingModeView" runat="server" SkinName="Admin/Skin-ShippingModesView.ascx" />
  <p><asp:Button ID="btnUpDate" runat="server" Text="保存" /></p>
</div>
