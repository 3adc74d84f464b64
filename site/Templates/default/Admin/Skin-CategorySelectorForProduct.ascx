<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Validator" Assembly="Lanvoza.Web.Controls" %>
<div class="categoryselectorforproduct">
  <h2>发布商品：选择类型和分类</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <table>
    <tr><td>商品类型：</td><td><Lanvoza:ProductTypeRadioButtonList ID="radlProductTypes" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal" /></td></tr>
    <tr><td>销售方式：</td><td><Lanvoza:AuctionTypeRadioButtonList ID="radlAuctionTypes" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal" /></td></tr>
    <tr><td>商品分类：</td><td><Lanvoza:ProductCategoriesDropDownList ID="dropCategories" runat="server" /><Lanvoza:ValidateTarget ID="validateTargetCategorie" runat="server" ControlToValidate="dropCategories" /></td></tr>
  </table>
  <p><asp:Button ID="btnNext" runat="server" Text="下一步" /></p>
</div>
