<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Backstage" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="articlelist">
  <h2>文章列表</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>
    关键字：<asp:TextBox ID="txtkeyWords" runat="server" />
    分类：<Backstage:ArticleCategoryDropDownList ID="dropArticleCategory" runat="server" />
    添加时间：<Lanvoza:Calendar ID="calendarStartDataTime" runat="server" /> 至 <Lanvoza:Calendar ID="calendarEndDataTime" runat="server" />
    每页显示：<Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" />
    <asp:Button ID="btnSearch" runat="server" Text="查询" />
  </p>
  <Lanvoza:CustomGridView ID="grdArticleList" runat="server" AutoGenerateColumns="false" DataKeyNames="ArticleId" EmptyDataText="没有找到文章">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="标题" DataField="Title" HtmlEncode="false" />
      <asp:BoundField HeaderText="分类" DataField="CategoryName" HtmlEncode="false" />
      <asp:BoundField HeaderText="添加时间" DataField="AddedDate" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:HyperLinkField HeaderText="操作" Text="编辑" DataNavigateUrlFields="ArticleId" DataNavigateUrlFormatString="/admin/comment/EditArticle.aspx?articleId={0}" />
      <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </Lanvoza:CustomGridView>
  <p><asp:Button ID="lkbtnDeleteCheck" runat="server" Text="删除选中" /> 第 <Lanvoza:CurrentPage ID="currentPage" runat="server" /> 页</p>
  <UI:Pager ID="pager" runat="server" />
</div>
