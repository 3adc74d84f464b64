<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="submmitcardorder">
  <h1>确认订单</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <table id="tblAddress" runat="server"><tr><td></td></tr></table>
  <table id="tblShipping" runat="server">
    <tr><td>支付方式：<asp:Literal ID="lit_Common_ShoppingCart_APayment" runat="server" /> 手续费：<asp:Literal ID="lit_Common_ShoppingCart_PayPoundage" runat="server" />
      <asp:LinkButton ID="litEditpayment" runat="server" Text="修改支付方式" /></td></tr>
  </table>
  <Lanvoza:Common_ShoppingCart_BuyProductList runat="server">
    <SkinTemplate>
      <asp:GridView ID="grdCartProduct" runat="server" AutoGenerateColumns="false">
        <Columns>
          <asp:BoundField HeaderText="商品" DataField="ItemDescription" />
          <asp:BoundField HeaderText="数量" DataField="Quantity" />
          <asp:BoundField HeaderText="单价" DataField="ItemAdjustedPrice" DataFormatString="{0:F2}" />
        </Columns>
      </asp:GridView>
    </SkinTemplate>
  </Lanvoza:Common_ShoppingCart_BuyProductList>
  <p>商品金额：<asp:Literal ID="lit_Common_ShoppingCart_CartMoney" runat="server" /> 积分：<asp:Literal ID="lit_Common_ShoppingCart_Point" runat="server" /></p>
  <p><asp:Literal ID="lit_Common_ShoppingCart_FeeFreeName" runat="server" /> <asp:Literal ID="lit_Common_ShoppingCart_FeeFreePrice" runat="server" /></p>
  <p><asp:Literal ID="lit_Common_ShoppingCart_DiscountName" runat="server" /> <asp:Literal ID="lit_Common_ShoppingCart_DiscountPirce" runat="server" /></p>
  <Lanvoza:Common_ShoppingCart_PresentGiftList runat="server">
    <SkinTemplate>
      <asp:GridView ID="grdSaleGifts" runat="server" AutoGenerateColumns="false" ShowHeader="false">
        <Columns>
          <asp:BoundField DataField="Name" />
          <asp:TemplateField>
            <ItemTemplate><asp:Button ID="btnSelectGift" runat="server" CommandName="Select" CommandArgument='<%# Eval("GiftId") %>' Text="选择赠品" /></ItemTemplate>
          </asp:TemplateField>
        </Columns>
      </asp:GridView>
    </SkinTemplate>
  </Lanvoza:Common_ShoppingCart_PresentGiftList>
  <p>赠品：<asp:Literal ID="lit_Common_ShoppingCart_PresentName" runat="server" /></p>
  <Lanvoza:Common_ShoppingCart_SelectGift runat="server">
    <SkinTemplate>
      <asp:GridView ID="grdGifts" runat="server" AutoGenerateColumns="false" DataKeyNames="GiftId" ShowHeader="false">
        <Columns>
          <asp:BoundField DataField="GiftName" />
          <asp:BoundField DataField="AdjustedPrice" DataFormatString="{0:F2}" />
          <asp:TemplateField>
            <ItemTemplate><asp:Button ID="btnDeleteGift" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate>
          </asp:TemplateField>
        </Columns>
      </asp:GridView>
    </SkinTemplate>
  </Lanvoza:Common_ShoppingCart_SelectGift>
  <p>赠品金额：<asp:Literal ID="lit_Common_ShoppingCart_GiftPrice" runat="server" /> <asp:Literal ID="lit_Common_ShoppingCart_GiftCostPirce" runat="server" /></p>
  <Lanvoza:Common_ShoppingCart_CouponList runat="server">
    <SkinTemplate>
      <asp:GridView ID="grdCoupon" runat="server" AutoGenerateColumns="false" ShowHeader="false">
        <Columns><asp:BoundField DataField="Name" /></Columns>
      </asp:GridView>
    </SkinTemplate>
  </Lanvoza:Common_ShoppingCart_CouponList>
  <p>优惠券：<asp:TextBox ID="txt_Common_ShoppingCart_VoucherNumber" runat="server" /> <asp:Button ID="btn_Common_ShoppingCart_CouponButton" runat="server" Text="使用" />
    <asp:Literal ID="litCouponName" runat="server" /> <Lanvoza:Common_ShoppingCart_CouponPirce runat="server" /></p>
  <p>留言：<asp:TextBox ID="txt_Common_ShoppingCart_GuestBook" runat="server" TextMode="MultiLine" /></p>
  <p>订单总额：<asp:Literal ID="lit_Common_ShoppingCart_ALLSubtotal" runat="server" /></p>
  <p><asp:Button ID="btn_Common_ShoppingCart_BackButton" runat="server" Text="上一步" /> <asp:Button ID="btn_Common_ShoppingCart_CreateOrderButton" runat="server" Text="提交订单" /></p>
</div>
