<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Tags" Namespace="Lanvoza.Web.Tags" Assembly="Lanvoza.Web.Tags" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="rechargeconfirm">
  <h1>确认充值</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <p>用户名：<Lanvoza:Common_Advance_InpourUserName runat="server" /></p>
  <p>支付方式：<Lanvoza:Common_Advance_InpourPayMentModeIamge runat="server" /> <Lanvoza:Common_Advance_InpourPayMentModeName runat="server" /></p>
  <p>充值金额：<Lanvoza:Common_Advance_InpourAmontShow runat="server" /></p>
  <p><Tags:Common_Advance_InpourConfirmButton runat="server" /></p>
</div>
