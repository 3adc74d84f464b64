<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="addcountdown">
  <h2>添加限时抢购</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>商品分类：<Lanvoza:ProductCategoriesDropDownList ID="dropCategories" runat="server" /></p>
  <Lanvoza:CountDownView ID="countDownView" runat="server" SkinName="Admin/Skin-CountDownView.ascx" />
  <p><asp:Button ID="btnAddCountDown" runat="server" Text="添加" /></p>
</div>
