<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="FCKeditorV2" Namespace="FredCK.FCKeditorV2" Assembly="FredCK.FCKeditorV2" %>
<div class="productform">
  <asp:Panel ID="pnlCategory" runat="server">
    商品分类：<asp:Literal ID="litProudctCategory" runat="server" /> <asp:Button ID="btnEditCategory" runat="server" Text="重选分类" CausesValidation="false" />
    商品类型：<asp:Literal ID="litProductType" runat="server" /> 销售方式：<asp:Literal ID="litAuctionType" runat="server" />
    <asp:Literal ID="litCategoryId" runat="server" Visible="false" /><asp:Literal ID="litProductTypeId" runat="server" Visible="false" /><asp:Literal ID="litAuctionTypeId" runat="server" Visible="false" />
  </asp:Panel>
  <table>
    <tr><td>商品名称：</td><td><asp:TextBox ID="txtProductName" runat="server" /></td></tr>
    <tr><td>商家编码：</td><td><asp:TextBox ID="txtSKU" runat="server" /></td></tr>
    <tr id="tblrCategorey" runat="server"><td>品牌：</td><td><Lanvoza:BrandCategoriesDropDownList ID="dropBrandCategories" runat="server" /></td></tr>
    <tr id="tblrSuppliers" runat="server"><td>供货商：</td><td><Lanvoza:SupplierDropDownList ID="dropSuppliers" runat="server" /></td></tr>
    <tr><td>计量单位：</td><td><asp:TextBox ID="txtUnit" runat="server" /></td></tr>
    <tr id="tblrWeight" runat="server"><td>重量：</td><td><asp:TextBox ID="txtWeight" runat="server" /></td></tr>
    <tr id="tblrStock" runat="server"><td>库存：</td><td><asp:TextBox ID="txtStock" runat="server" /></td></tr>
    <tr id="tblrQuantityLimit" runat="server"><td>限购数量：</td><td><asp:TextBox ID="txtQuantityLimit" runat="server" /></td></tr>
    <tr><td>成本价：</td><td><asp:TextBox ID="txtCostPrice" runat="server" /></td></tr>
    <tr><td>市场价：</td><td><asp:TextBox ID="txtMarketPrice" runat="server" /></td></tr>
    <tr><td><asp:Literal ID="litCommonPrice" runat="server" Text="一口价：" /><asp:Literal ID="litGroupPrice" runat="server" Text="团购价：" /><asp:Literal ID="litPackagePrice" runat="server" Text="捆绑价：" /><asp:Literal ID="litPanicPrice" runat="server" Text="秒杀价：" /></td><td><asp:TextBox ID="txtSalePrice" runat="server" /></td></tr>
    <tr id="tblrParticipateInDiscount" runat="server"><td>参与会员折扣：</td><td><UI:YesNoRadioButtonList ID="radlParticipateInDiscount" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal" /></td></tr>
    <tr><td>赠送积分：</td><td><asp:TextBox ID="txtPoints" runat="server" /></td></tr>
    <tr><td>立即上架：</td><td><Lanvoza:PublishOptionRadioButtonList ID="radlPublishOptions" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal" /></td></tr>
    <tr><td>商品推荐：</td><td><Lanvoza:SaleOptionCheckBoxList ID="chklSaleOptions" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal" /></td></tr>
    <tr><td>商品图片：</td><td><asp:FileUpload ID="fileUpload" runat="server" /></td></tr>
    <tr id="tblrAttribute" runat="server"><td>商品属性：</td><td><Lanvoza:ProductAttributeDataList ID="dlstAttributes" runat="server" /></td></tr>
  </table>
  <table id="tblEditSale" runat="server"><tr><td>
    <table id="tblAuction" runat="server">
      <tr id="tblrOriginalPrice" runat="server"><td>原价：</td><td><asp:TextBox ID="txtOriginalPrice" runat="server" /></td></tr>
      <tr id="tblrQuantity" runat="server"><td>团购数量：</td><td><asp:TextBox ID="txtQuantity" runat="server" /></td></tr>
      <tr id="tblrStartTime" runat="server"><td>开始时间：</td><td><Lanvoza:Calendar ID="calStartTime" runat="server" /></td></tr>
      <tr id="tblrClosingTime" runat="server"><td>结束时间：</td><td><Lanvoza:Calendar ID="calClosingTime" runat="server" /></td></tr>
    </table>
  </td></tr></table>
  <p>简单介绍：<asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" /></p>
  <p>详细介绍：<FCKeditorV2:FCKeditor ID="fckLongDescription" runat="server" /></p>
  <p>页面标题：<asp:TextBox ID="txtTitle" runat="server" /></p>
  <p>页面描述：<asp:TextBox ID="txtMetaDescription" runat="server" /></p>
  <p>页面关键字：<asp:TextBox ID="txtMetaKeywords" runat="server" /></p>
</div>
