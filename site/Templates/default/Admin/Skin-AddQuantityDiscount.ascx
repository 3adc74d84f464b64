<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="addquantitydiscount">
  <h2>添加批发促销</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:PromoteView ID="addpromoteSales" runat="server" SkinName="Admin/Skin-PromoteView.ascx" />
  <Lanvoza:QuantityDiscountView ID="addQuantityDiscount" runat="server" SkinName="Admin/Skin-QuantityDiscountView.ascx" />
  <h3>参与促销的商品</h3>
  <asp:GridView ID="grdPromoteSales" runat="server" AutoGenerateColumns="false" DataKeyNames="ProductId" EmptyDataText="还没有选择商品">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="商品名称" DataField="ProductName" />
      <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </asp:GridView>
  <p><Lanvoza:DeleteImageLinkButton ID="lbtnDeleteCheck" runat="server" Text="删除" /></p>
  <UI:Pager ID="butToSendPager" runat="server" />
  <p><a href="javascript:window['dialogProducts'].show();">选择商品</a></p>
  <UI:Dialog ID="dialogProducts" runat="server" Title="选择商品">
    <Content>
      商品名称：<asp:TextBox ID="txtSearchText" runat="server" />
      <UI:CallBack ID="CB_Products" runat="server">
        <Content>
          <UI:Grid ID="grdProducts" runat="server" AutoGenerateColumns="false" DataKeyNames="ProductId">
            <Columns>
              <Lanvoza:CheckBoxColumn />
              <asp:BoundField HeaderText="商品名称" DataField="ProductName" />
            </Columns>
          </UI:Grid>
        </Content>
      </UI:CallBack>
      <UI:CallBack ID="CB_Pager" runat="server">
        <Content><UI:Pager ID="pager" runat="server" /></Content>
      </UI:CallBack>
    </Content>
  </UI:Dialog>
  <p>商品分类：<Lanvoza:ProductCategoriesDropDownList ID="dropCategories" runat="server" /> <asp:Button ID="btnAddProduct" runat="server" Text="添加选中商品" /></p>
  <p><asp:Button ID="btnAddQuantityDiscount" runat="server" Text="添加" /></p>
</div>
