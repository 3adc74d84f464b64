<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<%@ Register TagPrefix="FCKeditorV2" Namespace="FredCK.FCKeditorV2" Assembly="FredCK.FCKeditorV2" %>
<div class="editcoupon">
  <h2>编辑优惠券</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Hi:CouponView ID="editCoupon" runat="server">
    <SkinTemplate>
      <asp:Label ID="lblEditCouponId" runat="server" Visible="false" />
      <p>优惠券名称：<asp:TextBox ID="txtCouponName" runat="server" /></p>
      <p>满足金额：<asp:TextBox ID="txtAmount" runat="server" /> 抵扣金额：<asp:TextBox ID="txtDiscountValue" runat="server" /></p>
      <p>有效天数：<asp:TextBox ID="txtDateTo" runat="server" /> 可使用次数：<asp:TextBox ID="txtEnabledTimes" runat="server" /></p>
      <p>邮件内容：<FCKeditorV2:FCKeditor ID="fckDesc" runat="server" /></p>
    </SkinTemplate>
  </Hi:CouponView>
  <p><asp:Button ID="btnEditCoupons" runat="server" Text="保存" /></p>
</div>
