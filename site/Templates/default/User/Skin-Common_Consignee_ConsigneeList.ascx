<%@ Control Language="C#" %>
<asp:DataList ID="dtlstRegionsSelect" runat="server" DataKeyField="ShippingId">
  <ItemTemplate>
    <p class="address"><%# Eval("ShipTo") %>，<asp:Label ID="lblRegion" runat="server" /> <%# Eval("Address") %>，<%# Eval("Zipcode") %>
      <asp:LinkButton runat="server" CommandName="Edit" Text="修改" /> <asp:LinkButton runat="server" CommandName="Delete" Text="删除" /></p>
  </ItemTemplate>
</asp:DataList>
