<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="introducedtofriend">
  <h1>推荐给好友：<Lanvoza:Common_Link_ProductDetails runat="server" /></h1>
  <Hi:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>商品：<Lanvoza:Common_ViewProduct_Name runat="server" /> <Lanvoza:Common_IntroducedToFriend_ProductUrl runat="server" /></p>
  <p>您的姓名：<Lanvoza:Common_IntroducedToFriend_UserName runat="server" /></p>
  <p>您的电子邮件：<Lanvoza:Common_IntroducedToFriend_UserEmail runat="server" /></p>
  <p>好友姓名：<Lanvoza:Common_IntroducedToFriend_FriendName runat="server" /></p>
  <p>好友电子邮件：<Lanvoza:Common_IntroducedToFriend_FriendEmail runat="server" /></p>
  <p>留言：<Lanvoza:Common_IntroducedToFriend_Message runat="server" /></p>
  <p><asp:Button ID="btn_Common_IntroducedToFriend_OKButton" runat="server" Text="发送" /></p>
</div>
