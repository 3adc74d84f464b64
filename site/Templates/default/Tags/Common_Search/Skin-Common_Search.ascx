<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<div class="search">
  <Lanvoza:Private_Search_Class runat="server" />
  <Lanvoza:Private_Search_Keywords runat="server" />
  <Lanvoza:Private_Search_Button runat="server" Text="搜索" />
</div>
