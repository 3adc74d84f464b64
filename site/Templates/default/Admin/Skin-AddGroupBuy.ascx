<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="addgroupbuy">
  <h2>添加团购活动</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>商品分类：<Lanvoza:ProductCategoriesDropDownList ID="dropCategories" runat="server" /></p>
  <Lanvoza:GroupBuyView ID="groupBuyView" runat="server" SkinName="Admin/Skin-GroupBuyView.ascx" />
  <p><asp:Button ID="btnAddGroupBuy" runat="server" Text="添加" /></p>
</div>
