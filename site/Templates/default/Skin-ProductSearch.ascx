<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Tags" Namespace="Lanvoza.Web.Tags" Assembly="Lanvoza.Web.Tags" %>
<div class="productsearch">
  <h1>高级搜索</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <p>关键字：<Lanvoza:Common_AdvSearch_Keywords runat="server" /></p>
  <p>商品分类：<Lanvoza:Common_AdvSearch_Class runat="server" /></p>
  <p>价格：<Lanvoza:Common_AdvSearch_Price1 runat="server" /> 至 <Lanvoza:Common_AdvSearch_Price2 runat="server" /></p>
  <p><Tags:Common_AdvSearch_Button runat="server" Text="搜索" /></p>
</div>
