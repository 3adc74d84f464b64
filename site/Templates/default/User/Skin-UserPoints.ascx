<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Tags" Namespace="Lanvoza.Web.Tags" Assembly="Lanvoza.Web.Tags" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="userpoints">
  <h1>我的积分</h1>
  <p><asp:Label ID="lblSettingsName" runat="server" /> 当前积分：<Lanvoza:Common_MyPoint_ValidPoint runat="server" /></p>
  <Lanvoza:Common_MyPoint_PointList runat="server" SkinName="User/Skin-Common_MyPoint_PointList.ascx" />
  <Hi:CurrentPage ID="currentPage" runat="server" />
  <UI:Pager ID="pager" runat="server" />
</div>
