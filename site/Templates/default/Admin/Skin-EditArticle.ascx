<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Kindeditor" Namespace="kindeditor.Net" Assembly="kindeditor.Net" %>
<div class="editarticle">
  <h2>编辑文章</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:ArticleView ID="editArticle" runat="server">
    <SkinTemplate>
      <asp:Label ID="lblEditArticle" runat="server" Visible="false" />
      <p>文章分类：<Lanvoza:ArticleCategoryDropDownList ID="dropArticleCategory" runat="server" AllowNull="false" /></p>
      <p>文章标题：<asp:TextBox ID="txtArticleTitle" runat="server" /></p>
      <p>文章摘要：<asp:TextBox ID="txtShortDesc" runat="server" TextMode="MultiLine" /></p>
      <p>文章图标：<asp:FileUpload ID="fileUpload" runat="server" /> <UI:ResizeableImage ID="imgPic" runat="server" /> <Lanvoza:DeleteImageLinkButton ID="btnPicDelete" runat="server" Text="删除图标" /></p>
      <p>文章内容：<Kindeditor:KindeditorControl ID="fcContent" runat="server" /></p>
      <p>META 关键字：<asp:TextBox ID="txtMetaKeywords" runat="server" /></p>
      <p>META 描述：<asp:TextBox ID="txtDescription" runat="server" /></p>
    </SkinTemplate>
  </Lanvoza:ArticleView>
  <p><asp:Button ID="btnAddArticle" runat="server" Text="保存" /></p>
</div>
