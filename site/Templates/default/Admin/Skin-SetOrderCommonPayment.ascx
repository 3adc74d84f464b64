<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Backstage" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<div class="setordercommonpayment">
  <h2>代客下单：收货、配送和支付</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <table>
    <tr><td>收货人：</td><td><asp:TextBox ID="txtShipTo" runat="server" /></td></tr>
    <tr><td>所在地区：</td><td><Lanvoza:RegionsSelectWithDropDownList ID="dropRegions" runat="server" /></td></tr>
    <tr><td>详细地址：</td><td><asp:TextBox ID="txtAddress" runat="server" /></td></tr>
    <tr><td>邮政编码：</td><td><asp:TextBox ID="txtPostCode" runat="server" /></td></tr>
    <tr><td>电子邮件：</td><td><asp:TextBox ID="txtEmail" runat="server" /></td></tr>
    <tr><td>电话号码：</td><td><asp:TextBox ID="txtTelPhone" runat="server" /></td></tr>
    <tr><td>手机号码：</td><td><asp:TextBox ID="txtMPhone" runat="server" /></td></tr>
    <tr><td>配送方式：</td><td><Backstage:ShippingModeRadioButtonList ID="shippingModes" runat="server" RepeatLayout="Flow" /></td></tr>
    <tr><td>支付方式：</td><td><Backstage:PaymentRadioButtonList ID="paymentList" runat="server" RepeatLayout="Flow" /></td></tr>
  </table>
  <Lanvoza:Common_OrderOptions ID="list_Common_OrderOptions" runat="server" />
  <p><asp:Button ID="btnReturn" runat="server" Text="上一步" /> <asp:Button ID="btnNext" runat="server" Text="下一步" /></p>
</div>
