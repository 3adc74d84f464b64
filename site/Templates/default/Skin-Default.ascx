<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<div class="header">
  <Lanvoza:Common_LoginDecide runat="server" />
</div>
<div class="main">
  <h2>推荐商品</h2>
  <Lanvoza:Common_GoodsList_Default runat="server" Type="1" MaxNum="8" RepeatColumns="4" />
  <h2>新品上架</h2>
  <Lanvoza:Common_GoodsList_Default runat="server" Type="4" MaxNum="8" RepeatColumns="4" />
  <h2>商城公告</h2>
  <Lanvoza:Common_Affiche runat="server" MaxNum="5" />
</div>
<Lanvoza:PageFooter runat="server" />
