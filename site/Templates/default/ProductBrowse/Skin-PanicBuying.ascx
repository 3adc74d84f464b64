<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Skin" TagName="Header" Src="../Skin-Header.ascx" %>
<Skin:Header runat="server" />
<div class="panicbuying">
  <h1>限时抢购</h1>
  <Lanvoza:Common_GoodsList_Panic runat="server">
    <SkinTemplate>
      <asp:HiddenField ID="serverTimes" runat="server" />
      <Hi:CustomRepeater ID="rptListItems" runat="server">
        <ItemTemplate>
          <a href="<%# Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("panicBuyingDetails", Eval("ProductId")) %>"><%# Eval("ProductName") %></a>
          抢购价：￥<%# Eval("Price", "{0:F2}") %> 截止：<%# Eval("ClosingTime", "{0:yyyy-MM-dd HH:mm}") %><br />
        </ItemTemplate>
      </Hi:CustomRepeater>
    </SkinTemplate>
  </Lanvoza:Common_GoodsList_Panic>
  共<asp:Literal ID="litCount" runat="server" />件抢购商品
  <UI:Pager ID="pagerHead" runat="server" />
</div>
