<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Tags" Namespace="Lanvoza.Web.Tags" Assembly="Lanvoza.Web.Tags" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Skin" TagName="Header" Src="Skin-Header.ascx" %>
<Skin:Header runat="server" />
<div class="reviews">
  <Hi:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:ProductReviewListControl ID="productReviewListControl" runat="server">
    <SkinTemplate>
      <h2>商品评论</h2>
      <p><a href="<%= Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("ProductReviewRefer", Lanvoza.SystemServices.Globals.SafeInt(Request.QueryString["ProductId"], 0)) %>">发表评论</a></p>
      <Lanvoza:ProductReviewsAll runat="server">
        <SkinTemplate>
          <asp:DataList ID="dlstPtReviews" runat="server">
            <ItemTemplate>
              <b><%# Eval("ReviewTitle") %></b> <%# Eval("UserName") %> (<%# Eval("ReviewDate", "{0:yyyy-MM-dd}") %>)<br /><%# Eval("ReviewText") %>
              <Tags:Private_ViewProduct_ReviewFun runat="server" ReviewId='<%# Convert.ToInt32(Eval("ReviewId")) %>' Text="回复" />
              <Tags:Private_ViewProduct_Reviewrport runat="server" ReviewId='<%# Convert.ToInt32(Eval("ReviewId")) %>' Text="举报" />
              <asp:Repeater runat="server" DataSource='<%# ((System.Data.DataRowView)Container.DataItem).CreateChildView("ReviewReplys") %>'>
                <ItemTemplate><br />回复：<%# Eval("UserName") %> (<%# Eval("ReplyDate", "{0:yyyy-MM-dd}") %>)：<%# Eval("ReplyContent") %></ItemTemplate>
              </asp:Repeater>
            </ItemTemplate>
          </asp:DataList>
          <Hi:CurrentPage ID="currentPage" runat="server" />
          <UI:Pager ID="pager" runat="server" />
        </SkinTemplate>
      </Lanvoza:ProductReviewsAll>
      <h2>商品咨询</h2>
      <Lanvoza:ProductReviewsAsk runat="server">
        <SkinTemplate>
          <asp:DataList ID="dlstPtConsultation" runat="server">
            <ItemTemplate>
              <%# Eval("UserName") %> (<%# Eval("ConsultationDate", "{0:yyyy-MM-dd}") %>)：<%# Eval("ConsultationText") %><br />回复：<%# Eval("ReplyText") %>
            </ItemTemplate>
          </asp:DataList>
          <Hi:CurrentPage ID="currentPageConsultation" runat="server" />
          <UI:Pager ID="pagerConsultation" runat="server" />
        </SkinTemplate>
      </Lanvoza:ProductReviewsAsk>
    </SkinTemplate>
  </Lanvoza:ProductReviewListControl>
</div>
