<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="helps">
  <Lanvoza:Common_HelpCenter_Help runat="server" RepeatColumns="1">
    <SkinTemplate>
      <asp:DataList ID="dtlistHelps" runat="server">
        <ItemTemplate>
          <a href="<%# Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("HelpDetails", Eval("HelpId")) %>"><%# Eval("Title") %></a>
        </ItemTemplate>
      </asp:DataList>
    </SkinTemplate>
  </Lanvoza:Common_HelpCenter_Help>
  <Hi:CurrentPage ID="currentPage" runat="server" />
  <UI:Pager ID="pager" runat="server" />
</div>
