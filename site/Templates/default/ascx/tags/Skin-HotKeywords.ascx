<%@ Control Language="C#" %>
<div class="hotkeywords">
  热门搜索：
  <asp:Repeater ID="rptHotKeywords" runat="server">
    <ItemTemplate>
      <a href="<%# Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("SearchResultParamet", HttpUtility.UrlEncode((string)Eval("Keywords")), "") %>"><%# HttpUtility.HtmlEncode((string)Eval("Keywords")) %></a>
    </ItemTemplate>
  </asp:Repeater>
</div>
