<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="ordersearchset">
  <h2>订单查询设置</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>前台可查询最近 <asp:TextBox ID="txtShowDays" runat="server" /> 天的订单 <asp:Button ID="btnSet" runat="server" Text="保存" /></p>
</div>
