<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="sendcouponemails">
  <h2>通过电子邮件发送优惠券</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>优惠券：<asp:Label ID="lblCouponName" runat="server" /></p>
  <p>电子邮件地址（每行一个）：<br /><asp:TextBox ID="txtEmailList" runat="server" TextMode="MultiLine" Rows="8" Columns="50" /></p>
  <p><asp:Button ID="btnAdd" runat="server" Text="发送" /></p>
</div>
