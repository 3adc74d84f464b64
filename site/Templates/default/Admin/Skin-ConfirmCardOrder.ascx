<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="confirmcardorder">
  <h2>代客下单：确认点卡订单</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <asp:GridView ID="grdShopProduct" runat="server" AutoGenerateColumns="false">
    <Columns>
      <asp:BoundField HeaderText="商品名称" DataField="ItemDescription" />
      <asp:BoundField HeaderText="商家编码" DataField="SKU" />
      <asp:BoundField HeaderText="单价" DataField="ItemAdjustedPrice" DataFormatString="{0:F2}" />
      <asp:BoundField HeaderText="数量" DataField="Quantity" />
    </Columns>
  </asp:GridView>
  <p><asp:Literal ID="litPresentName" runat="server" /><asp:Literal ID="litPresentCount" runat="server" /></p>
  <asp:GridView ID="grdPromoteSalesGift" runat="server" AutoGenerateColumns="false" ShowHeader="false">
    <Columns>
      <asp:BoundField DataField="Name" />
      <asp:ButtonField CommandName="Select" Text="选择" />
    </Columns>
  </asp:GridView>
  <p><asp:Literal ID="litGiftNull" runat="server" /><asp:Literal ID="litSelectGift" runat="server" /></p>
  <asp:GridView ID="grdGifts" runat="server" AutoGenerateColumns="false" DataKeyNames="GiftId" ShowHeader="false">
    <Columns>
      <asp:BoundField DataField="GiftName" />
      <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </asp:GridView>
  <p>优惠券：<asp:TextBox ID="txtCoupon" runat="server" /> <asp:Button ID="btnCoupon" runat="server" Text="使用" /> <asp:Literal ID="litConoupName" runat="server" /> <asp:Literal ID="litConoupValue" runat="server" /></p>
  <table>
    <tr><td>商品金额：</td><td><asp:Literal ID="lblProductTotalPrice" runat="server" /></td></tr>
    <tr><td>支付方式：</td><td><asp:Literal ID="lblPaymentName" runat="server" /> 手续费：<asp:Literal ID="litPayPrice" runat="server" /></td></tr>
    <tr><td>优惠：</td><td><asp:Literal ID="litFeeName" runat="server" /> <asp:Literal ID="litFeeFreeValue" runat="server" /> <asp:Literal ID="litDiscountName" runat="server" /> <asp:Literal ID="lblDiscountValue" runat="server" /></td></tr>
    <tr><td>积分：</td><td><asp:Literal ID="litPoints" runat="server" /></td></tr>
    <tr><td>订单总额：</td><td><asp:Literal ID="lblOrderTotalPrice" runat="server" /></td></tr>
  </table>
  <p><asp:Button ID="btnReturn" runat="server" Text="上一步" /> <asp:Button ID="btnSetOrder" runat="server" Text="提交订单" /></p>
</div>
