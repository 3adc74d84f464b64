<%@ Control Language="C#" %>
<%@ Import Namespace="Lanvoza.SystemServices" %>
<div class="menu">
  <a href="<%= Globals.GetSiteUrls().Home %>">首页</a>
<% if (HiContext.Current.User.IsAgent) { %>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentAccountSummary") %>">账户概要</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentProfile") %>">个人资料</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentUpdatePassword") %>">修改密码</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentShippingAddresses") %>">收货地址</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentSettings") %>">子站设置</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentManageThemes") %>">子站模板</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentOnlineService") %>">在线客服</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentManageMembers") %>">我的会员</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentAddMember") %>">添加会员</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentMemberRanks") %>">会员等级</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentManagePriceTemplets") %>">价格模板</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentMemberOrders") %>">会员订单</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentBalanceDetails") %>">预付款明细</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentBalanceFreezeDetails") %>">冻结明细</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentReCharge") %>">在线充值</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentBalanceDraw") %>">申请提现</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentBalanceDrawRequest") %>">提现记录</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentTakePercentageRecords") %>">提成记录</a>
<% } else { %>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_MyAccountSummary") %>">我的账户</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_UserOrders") %>">我的订单</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_CardOnline") %>">点卡订单</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_myGroupPurchase") %>">我的团购</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_Favorites") %>">我的收藏</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_UserConsultations") %>">我的咨询</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_UserPoints") %>">我的积分</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_MyBalanceDetails") %>">预付款明细</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_MyBalanceFreezeDetails") %>">冻结明细</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_InpourRequest") %>">在线充值</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_RequestBalanceDraw") %>">申请提现</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_MyBalanceDrawRequest") %>">提现记录</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_ReferralMembers") %>">推荐会员</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_DeductDetails") %>">提成明细</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_UserProfile") %>">个人资料</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_UpdatePassword") %>">修改密码</a>
  <a href="<%= Globals.GetSiteUrls().UrlData.FormatUrl("user_UserShippingAddresses") %>">收货地址</a>
<% } %>
  <a href="<%= Globals.GetSiteUrls().Logout %>">退出</a>
</div>
