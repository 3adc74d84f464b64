<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Backstage" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<div class="adddigitinventoryitem">
  <h2>添加卡号：<asp:Label ID="lblProductName" runat="server" /></h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>从文本文件读入：<asp:FileUpload ID="file" runat="server" /> <asp:Button ID="btnOpen" runat="server" Text="读入" /></p>
  <p>每行内容：<Backstage:RowContentDropDownList ID="dropRowContent" runat="server" /></p>
  <p>到期时间：<Lanvoza:WebCalendar ID="calDueTime" runat="server" /></p>
  <p><asp:TextBox ID="txtcontents" runat="server" TextMode="MultiLine" Rows="10" Columns="60" /></p>
  <p><asp:Button ID="btnLoad" runat="server" Text="添加" /> <asp:Button ID="btnReturn" runat="server" Text="返回" /></p>
</div>
