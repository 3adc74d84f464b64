<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="kindeditor" Namespace="kindeditor.Net" Assembly="kindeditor.Net" %>
<div class="editproduct">
  <h2>编辑商品</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <UI:TabStrip ID="tabs" runat="server">
    <Tabs>
      <UI:TabStripTab ID="tabBaseInfo" Title="基本信息" runat="server">
        <table>
          <tr><td>商品分类：</td><td><Lanvoza:ProductCategoriesDropDownList ID="dropCategories" runat="server" /></td></tr>
          <tr><td>商品类型：</td><td><Lanvoza:ProductTypeDownList ID="dropProductTypes" runat="server" /></td></tr>
          <tr><td>商品名称：</td><td><asp:TextBox ID="txtProductName" runat="server" /></td></tr>
          <tr><td>商家编码：</td><td><asp:TextBox ID="txtSKU" runat="server" /></td></tr>
          <tr><td>显示顺序：</td><td><asp:TextBox ID="txtDisplaySequence" runat="server" /></td></tr>
          <tr><td>品牌：</td><td><Lanvoza:BrandCategoriesDropDownList ID="dropBrandCategories" runat="server" /></td></tr>
          <tr><td>供货商：</td><td><Lanvoza:SupplierDropDownList ID="dropSuppliers" runat="server" /></td></tr>
          <tr><td>计量单位：</td><td><asp:TextBox ID="txtUnit" runat="server" /></td></tr>
          <tr><td>重量：</td><td><asp:TextBox ID="txtWeight" runat="server" /></td></tr>
          <tr><td>立即上架：</td><td><UI:YesNoRadioButtonList ID="radlPublishOptions" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal" /></td></tr>
          <tr><td>商品推荐：</td><td><Lanvoza:SaleOptionCheckBoxList ID="chklSaleOptions" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal" /></td></tr>
          <tr><td>成本价：</td><td><asp:TextBox ID="txtCostPrice" runat="server" /></td></tr>
          <tr><td>市场价：</td><td><asp:TextBox ID="txtMarketPrice" runat="server" /></td></tr>
          <tr><td>一口价：</td><td><asp:TextBox ID="txtSalePrice" runat="server" /></td></tr>
          <tr><td>库存：</td><td><asp:TextBox ID="txtStock" runat="server" /></td></tr>
          <tr><td>限购数量：</td><td><asp:TextBox ID="txtQuantityLimit" runat="server" /></td></tr>
          <tr><td>起购数量：</td><td><asp:TextBox ID="txtMinQuantity" runat="server" /></td></tr>
        </table>
        <UI:CallBack ID="cbUpload" runat="server"><Content><Lanvoza:ImageUpload ID="uploader" runat="server" /></Content></UI:CallBack>
        <UI:CallBack ID="cbAttributes" runat="server"><Content><Lanvoza:AttributeTable ID="tblAttributes" runat="server" /></Content></UI:CallBack>
      </UI:TabStripTab>
      <UI:TabStripTab ID="tabSKU" Title="商品规格" runat="server">
        <UI:CallBack ID="cbSkus" runat="server"><Content><UI:SKUTable ID="tblSkus" runat="server" /></Content></UI:CallBack>
      </UI:TabStripTab>
      <UI:TabStripTab ID="tabDes" Title="商品描述" runat="server">
        <p>简单介绍：<asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" /></p>
        <kindeditor:KindeditorControl ID="fckLongDescription" runat="server" />
      </UI:TabStripTab>
      <UI:TabStripTab ID="tabSearch" Title="搜索优化" runat="server">
        <p>页面标题：<asp:TextBox ID="txtTitle" runat="server" /></p>
        <p>页面描述：<asp:TextBox ID="txtMetaDescription" runat="server" /></p>
        <p>页面关键字：<asp:TextBox ID="txtMetaKeywords" runat="server" /></p>
      </UI:TabStripTab>
      <UI:TabStripTab ID="tabAccessories" Title="推荐配件" runat="server">
        <asp:GridView ID="grdAccessories" runat="server" AutoGenerateColumns="false" DataKeyNames="SKU" EmptyDataText="还没有推荐配件">
          <Columns>
            <asp:TemplateField HeaderText="商品"><ItemTemplate><asp:Label ID="lblAccessoriesProductId" runat="server" Text='<%# Eval("ProductId") %>' Visible="false" /><%# Eval("ProductName") %></ItemTemplate></asp:TemplateField>
            <asp:BoundField HeaderText="规格编码" DataField="SKU" />
            <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
          </Columns>
        </asp:GridView>
        <UI:Dialog ID="dialogAccessories" runat="server" Title="选择配件">
          <Content>
            商品名称：<asp:TextBox ID="txtSearchText" runat="server" />
            <Lanvoza:ProductCategoriesDropDownList ID="dropAccessoriesCategories" runat="server" />
            <UI:CallBack ID="CB_AccessoriesProducts" runat="server"><Content>
              <UI:Grid ID="grdAccessoriesProducts" runat="server" AutoGenerateColumns="false" DataKeyNames="SKU">
                <Columns>
                  <Lanvoza:CheckBoxColumn />
                  <asp:BoundField HeaderText="商品名称" DataField="ProductName" />
                  <asp:BoundField HeaderText="规格编码" DataField="SKU" />
                </Columns>
              </UI:Grid>
            </Content></UI:CallBack>
            <UI:CallBack ID="CB_Pager" runat="server"><Content><UI:Pager ID="pager" runat="server" /></Content></UI:CallBack>
          </Content>
        </UI:Dialog>
        <asp:Button ID="btnAddAccessories" runat="server" Text="添加配件" />
      </UI:TabStripTab>
      <UI:TabStripTab ID="tabRelates" Title="相关商品" runat="server">
        <asp:GridView ID="grdRelateds" runat="server" AutoGenerateColumns="false" DataKeyNames="ProductId" EmptyDataText="还没有相关商品">
          <Columns>
            <asp:BoundField HeaderText="商品名称" DataField="ProductName" />
            <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
          </Columns>
        </asp:GridView>
        <UI:Dialog ID="dialogRelatedProducts" runat="server" Title="选择相关商品">
          <Content>
            商品名称：<asp:TextBox ID="txtRelateProductName" runat="server" />
            <Lanvoza:ProductCategoriesDropDownList ID="dropRdlatedCategories" runat="server" />
            <UI:CallBack ID="CB_grdRelatedProducts" runat="server"><Content>
              <UI:Grid ID="grdRelatedProducts" runat="server" AutoGenerateColumns="false" DataKeyNames="ProductId">
                <Columns>
                  <Lanvoza:CheckBoxColumn />
                  <asp:BoundField HeaderText="商品名称" DataField="ProductName" />
                </Columns>
              </UI:Grid>
            </Content></UI:CallBack>
            <UI:CallBack ID="CB_pagerRelatedProducts" runat="server"><Content><UI:Pager ID="pagerRelatedProducts" runat="server" /></Content></UI:CallBack>
          </Content>
        </UI:Dialog>
        <asp:Button ID="btnAddRelateProducts" runat="server" Text="添加相关商品" />
      </UI:TabStripTab>
    </Tabs>
  </UI:TabStrip>
  <p><asp:Button ID="btnUpdate" runat="server" Text="保存" /> <asp:Button ID="btnBack" runat="server" Text="返回" /></p>
</div>
