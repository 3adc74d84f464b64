<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="quantitydiscountview">
  <p>购买数量满：<asp:TextBox ID="txtBuyQuantity" runat="server" /> 件，享受折扣：<asp:TextBox ID="txtDiscount" runat="server" /></p>
</div>
