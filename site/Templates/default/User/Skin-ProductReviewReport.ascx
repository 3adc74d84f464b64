<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Tags" Namespace="Lanvoza.Web.Tags" Assembly="Lanvoza.Web.Tags" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="productreviewreport">
  <h1>举报评论</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <p>标题：<Lanvoza:Common_CommentReport_Title runat="server" /></p>
  <p>内容：<Lanvoza:Common_CommentReport_Text runat="server" /></p>
  <p>举报理由：<Lanvoza:Common_CommentReport_ReplyText runat="server" TextMode="MultiLine" /></p>
  <p><Tags:Common_CommentReport_ReplyButton runat="server" /></p>
</div>
