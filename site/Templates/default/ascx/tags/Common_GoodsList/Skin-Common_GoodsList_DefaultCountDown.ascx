<%@ Control Language="C#" %>
<asp:DataList ID="rptDefaultCountDownsProducts" runat="server">
  <ItemTemplate>
    <a href="<%# Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("panicBuyingDetails", Eval("ProductId")) %>"><%# Eval("ProductName") %></a>
    <br />抢购价：￥<%# Eval("CountDownPrice", "{0:F2}") %> 截止：<%# Eval("EndDate", "{0:yyyy-MM-dd HH:mm}") %>
  </ItemTemplate>
</asp:DataList>
