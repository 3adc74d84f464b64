<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Tags" Namespace="Lanvoza.Web.Tags" Assembly="Lanvoza.Web.Tags" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="balancefreezedetails">
  <h1>冻结资金明细</h1>
  <Lanvoza:Common_Advance_FrozenMoneyList runat="server" SkinName="User/Skin-Common_Advance_FrozenMoneyList.ascx" />
  <Hi:CurrentPage ID="currentPage" runat="server" />
  <UI:Pager ID="pager" runat="server" />
</div>
