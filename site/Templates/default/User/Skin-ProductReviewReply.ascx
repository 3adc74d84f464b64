<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Tags" Namespace="Lanvoza.Web.Tags" Assembly="Lanvoza.Web.Tags" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="productreviewreply">
  <h1>回复评论</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <p>标题：<asp:Label ID="lblTitle" runat="server" /></p>
  <p>内容：<asp:Label ID="lblText" runat="server" /></p>
  <p>回复：<asp:TextBox ID="txtReplyText" runat="server" TextMode="MultiLine" /></p>
  <p><asp:Button ID="btnRefer" runat="server" Text="回复" /></p>
</div>
