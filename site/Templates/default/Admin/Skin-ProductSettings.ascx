<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="productsettings">
  <h2>商品设置</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <table>
    <tr><td>原图高度：</td><td><asp:TextBox ID="txtProductOriginalPictureHeight" runat="server" /></td></tr>
    <tr><td>原图宽度：</td><td><asp:TextBox ID="txtProductOriginalPictureWidth" runat="server" /></td></tr>
    <tr><td>缩略图高度：</td><td><asp:TextBox ID="txtProductThumbnailPictureHeight" runat="server" /></td></tr>
    <tr><td>缩略图宽度：</td><td><asp:TextBox ID="txtProductThumbnailPictureWidth" runat="server" /></td></tr>
    <tr><td>搜索关键字长度：</td><td><asp:TextBox ID="txtSearchKeywordLength" runat="server" /></td></tr>
    <tr><td>搜索关键字个数：</td><td><asp:TextBox ID="txtSearchKeywordQuantity" runat="server" /></td></tr>
    <tr><td>商品积分比例：</td><td><asp:TextBox ID="txtProductPointSet" runat="server" /></td></tr>
    <tr><td>价格名称：</td><td><asp:TextBox ID="txtNamePrice" runat="server" /></td></tr>
    <tr><td>默认图片：</td><td><asp:FileUpload ID="fileUpload" runat="server" /> <Lanvoza:Common_ProductImage ID="imgDdefaultImage" runat="server" /> <asp:ImageButton ID="btnDelete" runat="server" AlternateText="删除" /></td></tr>
  </table>
  <p><asp:Button ID="btnChangeProductSettings" runat="server" Text="保存" /> <asp:Button ID="btnRebuild" runat="server" Text="重新生成缩略图" /></p>
</div>
