<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<div class="productbatchupload">
  <h2>批量上传商品</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>
    文件格式：<asp:RadioButton ID="rdbtnUploadType" runat="server" GroupName="uploadType" Text="本系统" />
    <asp:RadioButton ID="rdbtnUploadTypeTaobao" runat="server" GroupName="uploadType" Text="淘宝" />
    <asp:RadioButton ID="rdbtnUploadTypePaipai" runat="server" GroupName="uploadType" Text="拍拍" />
    <asp:RadioButton ID="rdbtnUploadTypeYiQu" runat="server" GroupName="uploadType" Text="易趣" />
  </p>
  <table>
    <tr><td>CSV文件：</td><td><asp:FileUpload ID="FileUpload" runat="server" /> <asp:Button ID="btnDown" runat="server" Text="下载模板" /></td></tr>
    <tr><td>商品分类：</td><td><Lanvoza:ProductCategoriesDropDownList ID="dropCategories" runat="server" /></td></tr>
    <tr><td>品牌：</td><td><Lanvoza:BrandCategoriesDropDownList ID="dropBrandCategories" runat="server" /></td></tr>
    <tr><td>供货商：</td><td><Lanvoza:SupplierDropDownList ID="dropSuppliers" runat="server" /></td></tr>
    <tr><td>商品推荐：</td><td><asp:CheckBox ID="ckbRecommend" runat="server" Text="推荐" /> <asp:CheckBox ID="ckbNew" runat="server" Text="新品" /> <asp:CheckBox ID="ckbHot" runat="server" Text="热卖" /> <asp:CheckBox ID="ckbSpecial" runat="server" Text="特价" /></td></tr>
    <tr><td>立即上架：</td><td><asp:CheckBox ID="ckbIsSell" runat="server" Text="上架" /></td></tr>
  </table>
  <p><asp:Button ID="btnUpload" runat="server" Text="上传" /></p>
</div>
