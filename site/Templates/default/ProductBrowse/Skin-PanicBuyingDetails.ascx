<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="product">
  <asp:HiddenField ID="serverTimes" runat="server" />
  <h1><Lanvoza:Common_ViewProduct_Name runat="server" /></h1>
  <p>抢购价：<Lanvoza:Common_ViewProduct_Price runat="server" /></p>
  <p>剩余时间：<Lanvoza:Common_ViewProduct_OddTime runat="server" /></p>
  <Hi:ProductOptionSelector ID="optionSelector" runat="server" />
  <p><Hi:ImageLinkButton ID="btnAddShoppingCart" runat="server" Text="立即抢购" /></p>
</div>
