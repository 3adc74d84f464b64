<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Backstage" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<div class="setordercardpayment">
  <h2>代客下单：支付方式</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>支付方式：<Backstage:PaymentRadioButtonList ID="paymentList" runat="server" RepeatLayout="Flow" /></p>
  <p><asp:Button ID="btnReturn" runat="server" Text="上一步" /> <asp:Button ID="btnNext" runat="server" Text="下一步" /></p>
</div>
