<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Tags" Namespace="Lanvoza.Web.Tags" Assembly="Lanvoza.Web.Tags" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="requestbalancedraw">
  <h1>申请提现</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <p>用户名：<Lanvoza:Common_Advance_AddRequestUserName runat="server" /></p>
  <p>可用余额：<Lanvoza:Common_Advance_AddRequestAmount runat="server" /></p>
  <p>收款账号：<Lanvoza:Common_Advance_AddRequestCode runat="server" /></p>
  <p>提现金额：<Lanvoza:Common_Advance_AddRequestDrawAmount runat="server" /></p>
  <p>交易密码：<Lanvoza:Common_Advance_AddRequestTradePassword runat="server" TextMode="Password" /></p>
  <p>备注：<Lanvoza:Common_Advance_AddRequestRemark runat="server" /></p>
  <p><Tags:Common_Advance_AddRequestNextButton runat="server" /></p>
</div>
