<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<div class="allclass">
  <asp:DataList ID="dlstMainCategories" runat="server" DataKeyField="CategoryId">
    <ItemTemplate>
      <a href="<%# Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("subCategory", Eval("CategoryId")) %>"><%# Eval("Name") %></a>
      <asp:DataList ID="dlstSubCategries" runat="server" RepeatLayout="Flow">
        <ItemTemplate>
          <a href="<%# Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("subCategory", Eval("CategoryId")) %>"><Lanvoza:Private_Class_Name runat="server" /></a>
        </ItemTemplate>
      </asp:DataList>
    </ItemTemplate>
  </asp:DataList>
</div>
