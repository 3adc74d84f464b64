<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="FCKeditorV2" Namespace="FredCK.FCKeditorV2" Assembly="FredCK.FCKeditorV2" %>
<div class="topcategories">
  <h2>顶级分类</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <asp:GridView ID="grdTopCategries" runat="server" AutoGenerateColumns="false" DataKeyNames="CategoryId" EmptyDataText="还没有顶级分类">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="分类名称" DataField="Name" HtmlEncode="false" />
      <asp:BoundField HeaderText="显示顺序" DataField="DisplaySequence" />
      <asp:ButtonField HeaderText="排序" CommandName="Rise" Text="上移" />
      <asp:ButtonField CommandName="Fall" Text="下移" />
      <asp:CommandField HeaderText="操作" ShowEditButton="true" EditText="编辑" ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </asp:GridView>
  <p><asp:Button ID="btnDeleteCheck" runat="server" Text="删除选中" /></p>
  <h3><asp:Literal ID="litCategoryTitle" runat="server" /></h3>
  <table>
    <tr><td>分类名称：</td><td><asp:TextBox ID="txtCategoryName" runat="server" /></td></tr>
    <tr><td>显示顺序：</td><td><asp:TextBox ID="txtCategoryDisplaySequence" runat="server" Text="1" /></td></tr>
    <tr><td>重写名称：</td><td><asp:TextBox ID="txtRewriteName" runat="server" /></td></tr>
    <tr><td>分类图标：</td><td><asp:FileUpload ID="fileUpload" runat="server" /></td></tr>
    <tr id="tblrCategoryImage" runat="server"><td></td><td><Lanvoza:Common_Image ID="imgCategory" runat="server" /> <asp:Button ID="btnDeleteImage" runat="server" Text="删除图标" /></td></tr>
    <tr><td>页面关键字：</td><td><asp:TextBox ID="txtPageKeyWords" runat="server" /></td></tr>
    <tr><td>页面描述：</td><td><asp:TextBox ID="txtPageDesc" runat="server" /></td></tr>
    <tr><td>分类说明：</td><td><FCKeditorV2:FCKeditor ID="fckNotes" runat="server" /></td></tr>
  </table>
  <p><asp:Button ID="btnSubmit" runat="server" Text="添加" /> <asp:Button ID="btnCanel" runat="server" Text="取消" /></p>
</div>
