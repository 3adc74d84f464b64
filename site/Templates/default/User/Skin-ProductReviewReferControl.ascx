<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Tags" Namespace="Lanvoza.Web.Tags" Assembly="Lanvoza.Web.Tags" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
<p>商品：<Lanvoza:Common_Link_ProductDetails runat="server" /></p>
<p>评论类型：<asp:RadioButton ID="radioBtnReviewTypeValue" runat="server" GroupName="ReviewType" Text="评分" />
  <asp:RadioButton ID="radioBtnReviewTypeDiscuss" runat="server" GroupName="ReviewType" Text="讨论" />
  <asp:RadioButton ID="radioBtnReviewTypeCommend" runat="server" GroupName="ReviewType" Text="推荐" />
  <asp:Label ID="lblReviewType" runat="server" Text="购买过该商品的会员才能评分" /> <asp:Literal ID="LitlReviewType" runat="server" /></p>
<p>评分：<asp:RadioButton ID="radioBtnRatingValue1" runat="server" GroupName="RatingValue" Text="1" />
  <asp:RadioButton ID="radioBtnRatingValue2" runat="server" GroupName="RatingValue" Text="2" />
  <asp:RadioButton ID="radioBtnRatingValue3" runat="server" GroupName="RatingValue" Text="3" />
  <asp:RadioButton ID="radioBtnRatingValue4" runat="server" GroupName="RatingValue" Text="4" />
  <asp:RadioButton ID="radioBtnRatingValue5" runat="server" GroupName="RatingValue" Text="5" /></p>
<p>标题：<asp:TextBox ID="txtReviewTitle" runat="server" /></p>
<p>内容：<asp:TextBox ID="txtReviewText" runat="server" TextMode="MultiLine" /></p>
<p><asp:Button ID="btnRefer" runat="server" Text="发表" /></p>
