<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="addpaymentmode">
  <h2>添加支付方式</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:PaymentModeView ID="paymentModeView" runat="server" SkinName="Admin/Skin-PaymentModeView.ascx" />
  <p><asp:Button ID="btnCreate" runat="server" Text="添加" /></p>
</div>
