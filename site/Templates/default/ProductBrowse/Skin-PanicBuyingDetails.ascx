<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Skin" TagName="Header" Src="../Skin-Header.ascx" %>
<Skin:Header runat="server" />
<div class="product">
  <asp:HiddenField ID="serverTimes" runat="server" />
  <input type="hidden" id="hideTimeSpan" value="0" />
  <script type="text/javascript">
    // The countdown reads how far the visitor's clock runs ahead of the server's (ms since midnight each).
    var now = new Date();
    document.getElementById("hideTimeSpan").setAttribute("value", (now.getHours() * 3600 + now.getMinutes() * 60 + now.getSeconds()) * 1000 - document.getElementById("<%= serverTimes.ClientID %>").value);
  </script>
  <Hi:Common_ProductImage ID="common_ProductImage" runat="server" />
  <h1><Lanvoza:Common_ViewProduct_Name runat="server" /></h1>
  <p>抢购价：<Lanvoza:Common_ViewProduct_Price runat="server" /></p>
  <p>剩余时间：<Lanvoza:Common_ViewProduct_OddTime runat="server" /></p>
  <Hi:ProductOptionSelector ID="optionSelector" runat="server" />
  <p><Hi:ImageLinkButton ID="btnAddShoppingCart" runat="server" Text="立即抢购" /></p>
</div>
