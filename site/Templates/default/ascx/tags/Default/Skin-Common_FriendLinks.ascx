<%@ Control Language="C#" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="friendlinks">
  <asp:DataList ID="dlstFriendlyLinks" runat="server">
    <HeaderTemplate>友情链接：</HeaderTemplate>
    <ItemTemplate>
      <a href="<%# HttpUtility.HtmlAttributeEncode((string)Eval("LinkUrl")) %>" target="_blank"><Hi:Common_Image runat="server" ImageUrl='<%# Eval("ImageUrl") %>' AlternateText='<%# Eval("Title") %>' Visible='<%# !string.IsNullOrEmpty((string)Eval("ImageUrl")) %>' /><%# Eval("Title") %></a>
    </ItemTemplate>
  </asp:DataList>
</div>
