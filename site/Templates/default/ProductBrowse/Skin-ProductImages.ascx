<%@ Control Language="C#" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="productimages">
  <asp:DataList ID="dlistImageTypes" runat="server" DataKeyField="ImageTypeId" RepeatDirection="Horizontal">
    <ItemTemplate><asp:LinkButton runat="server" CommandName="ItemCommand" Text='<%# Eval("Name") %>' /></ItemTemplate>
  </asp:DataList>
  <asp:LinkButton ID="lkbViewAll" runat="server" Text="全部图片" />
  <Hi:ProductImagePreview ID="displayImg" runat="server" />
</div>
