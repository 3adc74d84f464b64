<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<div class="editcountdown">
  <h2>编辑限时抢购</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>商品分类：<Lanvoza:ProductCategoriesDropDownList ID="dropCategories" runat="server" /></p>
  <Lanvoza:CountDownView ID="countDownView" runat="server" SkinName="Admin/Skin-CountDownView.ascx" />
  <p><asp:Button ID="btnUpdateCountDown" runat="server" Text="保存" /></p>
</div>
