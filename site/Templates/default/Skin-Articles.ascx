<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Tags" Namespace="Lanvoza.Web.Tags" Assembly="Lanvoza.Web.Tags" %>
<div class="articles">
  <Tags:Common_ArticleCenter_ArticleClass runat="server">
    <SkinTemplate>
      <asp:DataList ID="dlstArticleCategories" runat="server" RepeatLayout="Flow">
        <ItemTemplate>
          <a href="<%# Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("AllArticles") + "?CategoryId=" + Eval("CategoryId") %>"><Tags:Private_ArticleCenter_CategoryName runat="server" /></a>
        </ItemTemplate>
      </asp:DataList>
    </SkinTemplate>
  </Tags:Common_ArticleCenter_ArticleClass>
  <Lanvoza:Common_ArticleCenter_Article runat="server">
    <SkinTemplate>
      <asp:DataList ID="dtlistArticles" runat="server">
        <ItemTemplate>
          <a href="<%# Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("ArticleDetails", Eval("ArticleId")) %>"><%# Eval("Title") %></a>
          (<%# Eval("AddedDate", "{0:yyyy-MM-dd}") %>)
        </ItemTemplate>
      </asp:DataList>
    </SkinTemplate>
  </Lanvoza:Common_ArticleCenter_Article>
</div>
