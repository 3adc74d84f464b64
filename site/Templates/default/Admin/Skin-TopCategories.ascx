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
      <asp:TemplateField HeaderText="排序">
        <ItemTemplate>
          <asp:LinkButton ID="btnRise" runat="server" CommandName="Rise" Text="上移" />
          <asp:LinkButton ID="btnFall" runat="server" CommandName="Fall" Text="下移" />
        </ItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate>
          <asp:LinkButton ID="lkbEdit" runat="server" CommandName="Edit" Text="编辑" />
          <asp:LinkButton ID="lkbDelete" runat="server" CommandName="Delete" Text="删除" />
        </ItemTemplate>
      </asp:TemplateField>
      <asp:HyperLinkField Text="查看客户选项" DataNavigateUrlFields="CategoryId" DataNavigateUrlFormatString="/admin/member/CustomerLookupLists.aspx?CategoryId={0}" />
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
