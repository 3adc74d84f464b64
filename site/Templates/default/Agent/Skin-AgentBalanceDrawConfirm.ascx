<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Tags" Namespace="Lanvoza.Web.Tags" Assembly="Lanvoza.Web.Tags" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="../User/Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="balancedrawconfirm">
  <h1>确认提现申请</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <p>用户名：<Lanvoza:Common_Advance_AddRequestUserName runat="server" /></p>
  <p>收款账号：<Lanvoza:Common_Advance_AddRequestCodeShow runat="server" /></p>
  <p>提现金额：<Lanvoza:Common_Advance_AddRequestDrawAmountShow runat="server" /></p>
  <p>备注：<Lanvoza:Common_Advance_AddRequestRemarkShow runat="server" /></p>
  <p><Tags:Common_Advance_AddRequestDrawButton runat="server" Text="确认提现" /></p>
</div>
