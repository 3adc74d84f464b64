<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Tags" Namespace="Lanvoza.Web.Tags" Assembly="Lanvoza.Web.Tags" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="favorites">
  <h1>我的收藏</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <p>关键字：<Lanvoza:Common_Favorite_Search runat="server" /> <Tags:Common_Favorite_SearchButton runat="server" /></p>
  <Lanvoza:Common_Favorite_ProList runat="server">
    <ItemTemplate>
      <p class="favorite"><asp:CheckBox ID="checkboxCol" runat="server" /> <a href="<%# Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("productDetails", Eval("ProductId")) %>"><%# Eval("ProductName") %></a>
        标签：<%# Eval("Tags") %> 备注：<%# Eval("Remark") %>
        <asp:LinkButton runat="server" CommandName="Edit" Text="编辑" /> <asp:LinkButton runat="server" CommandName="Deleted" Text="删除" /></p>
    </ItemTemplate>
    <EditItemTemplate>
      <p class="favorite"><%# Eval("ProductName") %>
        标签：<asp:TextBox ID="txtTags" runat="server" Text='<%# Eval("Tags") %>' /> 备注：<asp:TextBox ID="txtRemark" runat="server" Text='<%# Eval("Remark") %>' />
        <asp:LinkButton runat="server" CommandName="Update" Text="保存" /> <asp:LinkButton runat="server" CommandName="Cancel" Text="取消" /></p>
    </EditItemTemplate>
  </Lanvoza:Common_Favorite_ProList>
  <p><Tags:Common_Favorite_DeleteButton runat="server" /></p>
  <Hi:CurrentPage ID="currentPage" runat="server" />
  <UI:Pager ID="pager" runat="server" />
</div>
