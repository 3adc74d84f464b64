<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<div class="importfromlanvoza">
  <h2>导入Lanvoza数据包</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <table>
    <tr><td>导入插件：</td><td><asp:DropDownList ID="dropImportVersions" runat="server" /></td></tr>
    <tr><td>上传数据包(zip)：</td><td><asp:FileUpload ID="fileUploader" runat="server" /> <asp:Button ID="btnUpload" runat="server" Text="上传" /></td></tr>
    <tr><td>数据包：</td><td><asp:DropDownList ID="dropFiles" runat="server" AutoPostBack="true" /> <asp:CheckBox ID="chkFlag" runat="server" Text="已读取" Enabled="false" /></td></tr>
    <tr><td>数据包版本：</td><td><asp:Literal ID="lblVersion" runat="server" /></td></tr>
    <tr><td>商品数量：</td><td><asp:Literal ID="lblQuantity" runat="server" /></td></tr>
    <tr><td>包含：</td><td>
      <asp:CheckBox ID="chkIncludeCostPrice" runat="server" Text="成本价" />
      <asp:CheckBox ID="chkIncludeStock" runat="server" Text="库存" />
      <asp:CheckBox ID="chkIncludeImages" runat="server" Text="图片" /></td></tr>
    <tr><td>数据包的商品类型：</td><td><asp:TextBox ID="txtPTXml" runat="server" TextMode="MultiLine" ReadOnly="true" /></td></tr>
    <tr><td>本店的商品类型：</td><td><asp:TextBox ID="txtProductTypeXml" runat="server" TextMode="MultiLine" ReadOnly="true" /></td></tr>
    <tr><td>类型对应(XML)：</td><td><asp:TextBox ID="txtMappedTypes" runat="server" TextMode="MultiLine" /></td></tr>
    <tr><td>导入到分类：</td><td><Lanvoza:ProductCategoriesDropDownList ID="dropCategories" runat="server" /></td></tr>
    <tr><td>导入后上架：</td><td><asp:CheckBox ID="chxIsUpselling" runat="server" /></td></tr>
    <tr><td>导入后删除数据包：</td><td><asp:CheckBox ID="cblIsDel" runat="server" /></td></tr>
  </table>
  <p><asp:Button ID="btnImport" runat="server" Text="导入" /></p>
</div>
