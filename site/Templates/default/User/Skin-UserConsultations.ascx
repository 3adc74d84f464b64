<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Tags" Namespace="Lanvoza.Web.Tags" Assembly="Lanvoza.Web.Tags" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="userconsultations">
  <h1>我的咨询</h1>
  <h2>已回复的咨询</h2>
  <Lanvoza:Common_ReferAndRevert_Reverted runat="server" SkinName="User/Skin-Common_ReferAndRevert_Reverted.ascx" />
  <Hi:CurrentPage ID="currentPageConsultationReplyed" runat="server" />
  <UI:Pager ID="pagerConsultationReplyed" runat="server" />
  <h2>待回复的咨询</h2>
  <Lanvoza:Common_ReferAndRevert_Refer runat="server" SkinName="User/Skin-Common_ReferAndRevert_Refer.ascx" />
  <Hi:CurrentPage ID="currentPageConsultationReply" runat="server" />
  <UI:Pager ID="pagerConsultationReply" runat="server" />
</div>
