<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="engagedcoupons">
  <h2>正在发放的优惠券</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:CustomGridView ID="grdCoupons" runat="server" AutoGenerateColumns="false" DataKeyNames="CouponId" EmptyDataText="没有优惠券">
    <Columns>
      <asp:BoundField HeaderText="优惠券名称" DataField="Name" />
      <asp:BoundField HeaderText="满足金额" DataField="Amount" DataFormatString="{0:F2}" />
      <asp:BoundField HeaderText="抵扣金额" DataField="DiscountValue" DataFormatString="{0:F2}" />
      <asp:BoundField HeaderText="截止日期" DataField="ClosingTime" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:TemplateField HeaderText="发送">
        <ItemTemplate>
          <a href='/admin/promotion/SendCouponToUsers.aspx?couponId=<%# Eval("CouponId") %>'>会员</a>
          <a href='/admin/promotion/SendCouponToAgent.aspx?couponId=<%# Eval("CouponId") %>'>代理商</a>
          <a href='/admin/promotion/SendCouponToUsersForAgent.aspx?couponId=<%# Eval("CouponId") %>'>代理商的会员</a>
          <a href='/admin/promotion/SendCouponEmails.aspx?couponId=<%# Eval("CouponId") %>'>电子邮件</a>
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </Lanvoza:CustomGridView>
  <p><Lanvoza:CurrentPage ID="currentPage" runat="server" /></p>
  <UI:Pager ID="pager" runat="server" />
</div>
