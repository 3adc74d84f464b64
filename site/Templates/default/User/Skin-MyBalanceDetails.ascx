<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Tags" Namespace="Lanvoza.Web.Tags" Assembly="Lanvoza.Web.Tags" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="balancedetails">
  <h1>预付款明细</h1>
  <p>从 <Hi:Calendar ID="calendarStart" runat="server" /> 到 <Hi:Calendar ID="calendarEnd" runat="server" /> <Tags:Common_Advance_AccountListButton runat="server" /></p>
  <Lanvoza:Common_Advance_AccountList runat="server" SkinName="User/Skin-Common_Advance_AccountList.ascx" />
  <Hi:CurrentPage ID="currentPage" runat="server" />
  <UI:Pager ID="pager" runat="server" />
</div>
