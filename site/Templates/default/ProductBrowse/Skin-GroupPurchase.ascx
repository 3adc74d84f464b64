<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Skin" TagName="Header" Src="../Skin-Header.ascx" %>
<Skin:Header runat="server" />
<div class="grouppurchase">
  <h1>团购</h1>
  <Lanvoza:Common_GoodsList_Group runat="server">
    <SkinTemplate>
      <asp:HiddenField ID="serverTimes" runat="server" />
      <Hi:CustomRepeater ID="rptListItems" runat="server">
        <ItemTemplate>
          <a href="<%# Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("groupPurchaseDetails", Eval("ProductId")) %>"><%# Eval("ProductName") %></a>
          团购价：￥<%# Eval("Price", "{0:F2}") %> 截止：<%# Eval("ClosingTime", "{0:yyyy-MM-dd HH:mm}") %><br />
        </ItemTemplate>
      </Hi:CustomRepeater>
    </SkinTemplate>
  </Lanvoza:Common_GoodsList_Group>
  共<asp:Literal ID="litCount" runat="server" />件团购商品
  <UI:Pager ID="pagerHead" runat="server" />
</div>
