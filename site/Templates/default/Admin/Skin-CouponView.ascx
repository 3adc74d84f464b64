<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Kind" Namespace="kindeditor.Net" Assembly="kindeditor.Net" %>
<div class="couponview">
  <asp:Label ID="lblEditCouponId" runat="server" Visible="false" />
  <p>优惠券名称：<asp:TextBox ID="txtCouponName" runat="server" /></p>
  <p>满足金额：<asp:TextBox ID="txtAmount" runat="server" /> 抵扣金额：<asp:TextBox ID="txtDiscountValue" runat="server" /></p>
  <p>有效天数：<asp:TextBox ID="txtDateTo" runat="server" /> 可使用次数：<asp:TextBox ID="txtEnabledTimes" runat="server" Text="1" /> 兑换所需积分：<asp:TextBox ID="txtNeedPoint" runat="server" Text="0" /></p>
  <p>邮件内容：<Kind:KindeditorControl ID="fckDesc" runat="server" /></p>
</div>
