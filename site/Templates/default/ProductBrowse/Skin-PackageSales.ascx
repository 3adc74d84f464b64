<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Skin" TagName="Header" Src="../Skin-Header.ascx" %>
<Skin:Header runat="server" />
<div class="packagesales">
  <h1>套餐</h1>
  <Lanvoza:Common_GoodsList_Package runat="server">
    <SkinTemplate>
      <asp:Repeater ID="rptListItems" runat="server">
        <ItemTemplate>
          <a href="<%# Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("PackageSalesDetails", Eval("ProductId")) %>"><%# Eval("ProductName") %></a>
          套餐价：￥<%# Eval("SalePrice", "{0:F2}") %>
          <asp:Repeater runat="server" DataSource='<%# ((System.Data.DataRowView)Container.DataItem).CreateChildView("PackageSalesProductLists") %>'>
            <ItemTemplate>[<%# Eval("ProductName") %> ×<%# Eval("Quantity") %>]</ItemTemplate>
          </asp:Repeater><br />
        </ItemTemplate>
      </asp:Repeater>
    </SkinTemplate>
  </Lanvoza:Common_GoodsList_Package>
  共<asp:Literal ID="litCount" runat="server" />个套餐
  <UI:Pager ID="pagerHead" runat="server" />
</div>
