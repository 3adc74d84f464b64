<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="kindeditor" Namespace="kindeditor.Net" Assembly="kindeditor.Net" %>
<table class="productcategoryview">
  <tr><td>分类名称：</td><td><asp:TextBox ID="txtCategoryName" runat="server" /></td></tr>
  <tr id="tblrParent" runat="server"><td>上级分类：</td><td><Lanvoza:ProductCategoriesDropDownList ID="dropCategories" runat="server" /></td></tr>
  <tr id="tblrRewriteName" runat="server"><td>URL重写名称：</td><td><asp:TextBox ID="txtRewriteName" runat="server" /></td></tr>
  <tr><td>商品类型：</td><td><Lanvoza:ProductTypeDownList ID="dropProductTypes" runat="server" /></td></tr>
  <tr><td>显示顺序：</td><td><asp:TextBox ID="txtCategoryDisplaySequence" runat="server" /></td></tr>
  <tr><td>分类图标：</td><td><asp:FileUpload ID="fileUpload" runat="server" /> <UI:ResizeableImage ID="imgPic" runat="server" /> <Lanvoza:ImageLinkButton ID="btnPicDelete" runat="server" Text="删除" /></td></tr>
  <tr><td>页面标题：</td><td><asp:TextBox ID="txtTitle" runat="server" /></td></tr>
  <tr><td>页面关键字：</td><td><asp:TextBox ID="txtPageKeyWords" runat="server" /></td></tr>
  <tr><td>页面描述：</td><td><asp:TextBox ID="txtPageDesc" runat="server" /></td></tr>
</table>
<UI:TabStrip ID="tabs" runat="server">
  <Tabs>
    <UI:TabStripTab Title="备注一" runat="server"><kindeditor:KindeditorControl ID="fckNotes1" runat="server" /></UI:TabStripTab>
    <UI:TabStripTab Title="备注二" runat="server"><kindeditor:KindeditorControl ID="fckNotes2" runat="server" /></UI:TabStripTab>
    <UI:TabStripTab Title="备注三" runat="server"><kindeditor:KindeditorControl ID="fckNotes3" runat="server" /></UI:TabStripTab>
    <UI:TabStripTab Title="备注四" runat="server"><kindeditor:KindeditorControl ID="fckNotes4" runat="server" /></UI:TabStripTab>
    <UI:TabStripTab Title="备注五" runat="server"><kindeditor:KindeditorControl ID="fckNotes5" runat="server" /></UI:TabStripTab>
  </Tabs>
</UI:TabStrip>
