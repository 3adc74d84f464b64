<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="editcart">
  <h1>修改订单商品</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <asp:Literal ID="litNoProduct" runat="server" />
  <asp:Panel ID="pnlCart" runat="server">
    <Lanvoza:Common_ShoppingCart_ProductList runat="server">
      <SkinTemplate>
        <asp:GridView ID="grdShoppingCart" runat="server" AutoGenerateColumns="false" DataKeyNames="ItemId">
          <Columns>
            <asp:BoundField HeaderText="商品" DataField="ItemDescription" />
            <asp:TemplateField HeaderText="数量">
              <ItemTemplate>
                <asp:TextBox ID="txt_Private_ShoppingCart_BuyNum" runat="server" Text='<%# Eval("Quantity") %>' />
                <asp:Button ID="btnUpdateNum" runat="server" CommandName="btn_Private_ShoppingCart_UpdateNum" Text="修改" />
              </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="操作">
              <ItemTemplate><asp:Button ID="btnDelete" runat="server" CommandName="btn_Private_ShoppingCart_Delete" Text="删除" /></ItemTemplate>
            </asp:TemplateField>
          </Columns>
        </asp:GridView>
      </SkinTemplate>
    </Lanvoza:Common_ShoppingCart_ProductList>
    <p>合计：<Lanvoza:FormatedMoneyLabel ID="lblTotalMoney" runat="server" /></p>
    <asp:Button ID="btn_Private_ShoppingCart_ClearButton" runat="server" Text="清空购物车" />
    <asp:Button ID="btn_Private_ShoppingCart_Check_Out" runat="server" Text="去结算" />
  </asp:Panel>
</div>
