<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="feefreeview">
  <p>满足金额：<asp:TextBox ID="txtAmount" runat="server" /></p>
  <p><asp:CheckBox ID="chkShipChargeFee" runat="server" Text="免运费" /> <asp:CheckBox ID="chkPackingChargeFree" runat="server" Text="免订单选项费用" /> <asp:CheckBox ID="chkServiceChargeFree" runat="server" Text="免支付手续费" /></p>
</div>
