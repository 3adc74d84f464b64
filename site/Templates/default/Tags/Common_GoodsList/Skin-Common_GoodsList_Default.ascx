<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<Lanvoza:CustomRepeater ID="rptListItems" runat="server">
  <ItemTemplate>
    <a href="<%# Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("productDetails", Eval("ProductId")) %>"><%# Eval("ProductName") %></a>
    <br />￥<%# Eval("Price", "{0:F2}") %>
  </ItemTemplate>
</Lanvoza:CustomRepeater>
