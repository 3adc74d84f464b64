<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Skin" TagName="Header" Src="Skin-Header.ascx" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Tags" Namespace="Lanvoza.Web.Tags" Assembly="Lanvoza.Web.Tags" %>
<Skin:Header runat="server" />
<div class="main">
  <h2>商品分类</h2>
  <Lanvoza:Common_AllClass runat="server" />
  <h2>推荐商品</h2>
  <Lanvoza:Common_GoodsList_Default runat="server" Type="1" MaxNum="8" RepeatColumns="4">
    <SkinTemplate>
      <Hi:CustomRepeater ID="rptListItems" runat="server">
        <ItemTemplate>
          <a href="<%# Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("productDetails", Eval("ProductId")) %>"><%# Eval("ProductName") %></a>
          <br />￥<%# Eval("Price", "{0:F2}") %>
        </ItemTemplate>
      </Hi:CustomRepeater>
    </SkinTemplate>
  </Lanvoza:Common_GoodsList_Default>
  <h2>首页推荐</h2>
  <Lanvoza:Common_GoodsList_Default runat="server" Type="0" ListId="1" MaxNum="8" RepeatColumns="4">
    <SkinTemplate>
      <Hi:CustomRepeater ID="rptListItems" runat="server">
        <ItemTemplate>
          <a href="<%# Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("productDetails", Eval("ProductId")) %>"><%# Eval("ProductName") %></a>
          <br />￥<%# Eval("Price", "{0:F2}") %>
        </ItemTemplate>
      </Hi:CustomRepeater>
    </SkinTemplate>
  </Lanvoza:Common_GoodsList_Default>
  <h2>团购</h2>
  <Tags:Common_GoodsList_DefaultGroupBuy runat="server" MaxNum="4" RepeatColumns="4" />
  <h2>限时抢购</h2>
  <Tags:Common_GoodsList_DefaultCountDown runat="server" MaxNum="4" RepeatColumns="4" />
  <h2>商城公告</h2>
  <Lanvoza:Common_Affiche runat="server" MaxNum="5">
    <SkinTemplate>
      <asp:DataList ID="dlstAffiches" runat="server">
        <ItemTemplate>
          <a href="<%# Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("AffichesDetails", Eval("AfficheId")) %>"><%# Eval("Title") %></a>
          (<%# Eval("AddedDate", "{0:yyyy-MM-dd}") %>)
        </ItemTemplate>
      </asp:DataList>
    </SkinTemplate>
  </Lanvoza:Common_Affiche>
  <style type="text/css">#frmVoteForm { width: 400px; height: 400px; }</style>
  <Lanvoza:Common_VoteModule runat="server" />
  <Tags:Common_FriendLinks runat="server" />
</div>
<Lanvoza:PageFooter runat="server">
  <SkinTemplate>
    <div class="footer"><asp:Literal ID="lblFooter" runat="server" /><asp:Literal ID="lblCopyright" runat="server" /></div>
  </SkinTemplate>
</Lanvoza:PageFooter>
