<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="discountview">
  <p>满足金额：<asp:TextBox ID="txtAmount" runat="server" /></p>
  <p>优惠：<asp:TextBox ID="txtDiscountValue" runat="server" /> <Lanvoza:DiscountValueTypeRadioButtonList ID="radioValueType" runat="server" RepeatLayout="Flow" /></p>
</div>
