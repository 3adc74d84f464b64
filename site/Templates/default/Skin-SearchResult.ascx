<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Skin" TagName="Header" Src="Skin-Header.ascx" %>
<Skin:Header runat="server" />
<div class="search">
  <Lanvoza:Common_Search_CountResult ID="lit_Common_Search_CountResult" runat="server" />
  <Lanvoza:Common_GoodsList_Search runat="server">
    <SkinTemplate>
      <Hi:CustomRepeater ID="rptSearchProducts" runat="server">
        <ItemTemplate>
          <a href="<%# Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("productDetails", Eval("ProductId")) %>"><%# Eval("ProductName") %></a>
          ￥<%# Eval("Price", "{0:F2}") %><br />
        </ItemTemplate>
      </Hi:CustomRepeater>
    </SkinTemplate>
  </Lanvoza:Common_GoodsList_Search>
  <Hi:CurrentPage ID="currentPage" runat="server" />
  <UI:Pager ID="pager" runat="server" />
</div>
