<%@ Control Language="C#" %>
<asp:DataList ID="dlstAffiches" runat="server">
  <ItemTemplate>
    <a href="<%# Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("AffichesDetails", Eval("AfficheId")) %>"><%# Eval("Title") %></a>
    (<%# Eval("AddedDate", "{0:yyyy-MM-dd}") %>)
  </ItemTemplate>
</asp:DataList>
