<%@ Control Language="C#" %>
<asp:DataList ID="rptDefaultGroupBuyProducts" runat="server">
  <ItemTemplate>
    <a href="<%# Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("groupPurchaseDetails", Eval("ProductId")) %>"><%# Eval("ProductName") %></a>
    <br />团购价：￥<%# Eval("Price", "{0:F2}") %> 截止：<%# Eval("EndDate", "{0:yyyy-MM-dd HH:mm}") %>
  </ItemTemplate>
</asp:DataList>
