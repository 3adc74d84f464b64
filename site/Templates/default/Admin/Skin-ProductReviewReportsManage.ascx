<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Backstage" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<div class="productreviewreportsmanage">
  <h2>被举报的商品评论</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Backstage:ProductSearch ID="productSearch" runat="server">
    <SkinTemplate>
      <p>
        商品名称：<asp:TextBox ID="txtSearchText" runat="server" />
        <Lanvoza:ProductCategoriesDropDownList ID="dropCategories" runat="server" />
        每页显示：<Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" />
        <asp:Button ID="btnSearch" runat="server" Text="查询" />
      </p>
    </SkinTemplate>
  </Backstage:ProductSearch>
  <asp:DataList ID="dlstPts" runat="server" DataKeyField="ProductId">
    <ItemTemplate>
      <h3><%# Eval("ProductName") %></h3>
      <asp:DataList ID="dlstPtReviews" runat="server" DataSource='<%# ((System.Data.DataRowView)Container.DataItem).CreateChildView("PtReviews") %>'>
        <ItemTemplate>
          <p><b><%# Eval("ReviewTitle") %></b> <%# Eval("ReviewText") %>
            <asp:LinkButton ID="btnDelete" runat="server" CommandName="Delete" CommandArgument='<%# Eval("ReviewId") %>' Text="删除" /></p>
          <asp:DataList ID="dlstReviewReplys" runat="server" DataSource='<%# ((System.Data.DataRowView)Container.DataItem).CreateChildView("ReviewReplys") %>'>
            <ItemTemplate>回复：<%# Eval("ReplyContent") %> <asp:LinkButton ID="btnDeleteReply" runat="server" CommandName="Delete" CommandArgument='<%# Eval("ReplyId") %>' Text="删除" /></ItemTemplate>
          </asp:DataList>
        </ItemTemplate>
      </asp:DataList>
    </ItemTemplate>
  </asp:DataList>
  <p><Lanvoza:CurrentPage ID="currentPage" runat="server" /></p>
  <UI:Pager ID="pager" runat="server" />
</div>
