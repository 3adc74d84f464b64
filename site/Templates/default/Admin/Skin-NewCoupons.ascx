<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="newcoupons">
  <h2>未发送的优惠券</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:CustomGridView ID="grdCoupons" runat="server" AutoGenerateColumns="false" DataKeyNames="CouponId" EmptyDataText="没有优惠券">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="优惠券名称" DataField="Name" />
      <asp:BoundField HeaderText="满足金额" DataField="Amount" DataFormatString="{0:F2}" />
      <asp:BoundField HeaderText="抵扣金额" DataField="DiscountValue" DataFormatString="{0:F2}" />
      <asp:BoundField HeaderText="截止日期" DataField="ClosingTime" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:HyperLinkField HeaderText="编辑" Text="编辑" DataNavigateUrlFields="CouponId" DataNavigateUrlFormatString="/admin/promotion/EditCoupon.aspx?couponId={0}" />
      <asp:TemplateField HeaderText="发送">
        <ItemTemplate>
          <a href='/admin/promotion/SendCouponToUsers.aspx?couponId=<%# Eval("CouponId") %>'>会员</a>
          <a href='/admin/promotion/SendCouponToAgent.aspx?couponId=<%# Eval("CouponId") %>'>代理商</a>
          <a href='/admin/promotion/SendCouponToUsersForAgent.aspx?couponId=<%# Eval("CouponId") %>'>代理商的会员</a>
          <a href='/admin/promotion/SendCouponEmails.aspx?couponId=<%# Eval("CouponId") %>'>电子邮件</a>
        </ItemTemplate>
      </asp:TemplateField>
      <asp:CommandField HeaderText="操作" ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </Lanvoza:CustomGridView>
  <p><asp:LinkButton ID="lbtnDeleteCheck" runat="server" Text="删除" /></p>
  <UI:Pager ID="pager" runat="server" />
</div>
