<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="productexport">
  <h2>导出商品</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <table>
    <tr><td>商品状态：</td><td><asp:DropDownList ID="dropUpselling" runat="server" /></td></tr>
    <tr><td>商品分类：</td><td><Lanvoza:ProductCategoriesDropDownList ID="dropCategories" runat="server" /></td></tr>
    <tr><td>品牌：</td><td><Lanvoza:BrandCategoriesDropDownList ID="dropBrandCategories" runat="server" /></td></tr>
    <tr><td>商品名称：</td><td><asp:TextBox ID="txtSearchText" runat="server" /></td></tr>
    <tr><td>商家编码：</td><td><asp:TextBox ID="txtSKU" runat="server" /></td></tr>
    <tr><td>导出图片：</td><td><asp:RadioButtonList ID="rblImages" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal"><asp:ListItem Value="False" Selected="True">否</asp:ListItem><asp:ListItem Value="True">是</asp:ListItem></asp:RadioButtonList></td></tr>
  </table>
  <script type="text/javascript">function onSubmit() { }</script>
  <p><asp:Button ID="btnSearch" runat="server" Text="导出" /></p>
</div>
