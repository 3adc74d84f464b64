<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="editgroupbuy">
  <h2>编辑团购活动</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>商品分类：<Lanvoza:ProductCategoriesDropDownList ID="dropCategories" runat="server" /></p>
  <Lanvoza:GroupBuyView ID="groupBuyView" runat="server" SkinName="Admin/Skin-GroupBuyView.ascx" />
  <p>
    <asp:Button ID="btnEditGroupBuy" runat="server" Text="保存" />
    <asp:Button ID="btnFinish" runat="server" Text="结束活动" Visible="false" />
    <asp:Button ID="btnSuccess" runat="server" Text="团购成功" Visible="false" />
    <asp:Button ID="btnFail" runat="server" Text="团购失败" Visible="false" />
  </p>
</div>
