<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="articlecategories">
  <h2>文章分类</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:CustomGridView ID="grdArticleCategories" runat="server" AutoGenerateColumns="false" DataKeyNames="CategoryId" EmptyDataText="还没有文章分类">
    <Columns>
      <asp:BoundField HeaderText="分类名称" DataField="Name" HtmlEncode="false" />
      <asp:BoundField HeaderText="排序" DataField="DisplaySequence" />
      <asp:TemplateField HeaderText="排序">
        <ItemTemplate>
          <asp:LinkButton ID="lkbRise" runat="server" CommandName="Rise" Text="上移" />
          <asp:LinkButton ID="lkbFall" runat="server" CommandName="Fall" Text="下移" />
        </ItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate>
          <asp:LinkButton ID="lkbEdit" runat="server" CommandName="Edit" Text="编辑" />
          <asp:LinkButton ID="lkbDelete" runat="server" CommandName="Delete" Text="删除" />
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </Lanvoza:CustomGridView>
  <h3><asp:Label ID="lblAddArticleCategoryiesTitle" runat="server" Text="添加文章分类" /></h3>
  <p>分类名称：<asp:TextBox ID="txtArticleCategoryiesName" runat="server" /></p>
  <p>显示顺序：<asp:TextBox ID="txtDisplaySequence" runat="server" Text="1" /></p>
  <p>图标：<asp:FileUpload ID="fileUpload" runat="server" /> <UI:ResizeableImage ID="imgPic" runat="server" Visible="false" />
    <Lanvoza:ImageLinkButton ID="btnPicDelete" runat="server" Text="删除图标" /></p>
  <p>分类描述：<asp:TextBox ID="txtArticleCategoryiesDesc" runat="server" TextMode="MultiLine" /></p>
  <p><asp:Button ID="btnSubmitArticleCategory" runat="server" Text="添加" /> <asp:Button ID="btnCancel" runat="server" Text="取消" /></p>
</div>
