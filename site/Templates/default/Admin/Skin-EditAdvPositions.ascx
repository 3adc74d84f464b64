<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Kindeditor" Namespace="kindeditor.Net" Assembly="kindeditor.Net" %>
<div class="editadvpositions">
  <h2>编辑广告位</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <asp:Label ID="lblAdvPositionId" runat="server" Visible="false" />
  <table>
    <tr><td>广告位名称：</td><td><Lanvoza:DefaultButtonTextBox ID="txtUpdateAdvPositionName" runat="server" /></td></tr>
    <tr><td>显示方式：</td><td><Lanvoza:AdvPositionTypeDropDownList ID="dropShopType" runat="server" AutoPostBack="true" /></td></tr>
    <tr ID="trRepeatColumns" runat="server"><td>每行显示：</td><td><asp:TextBox ID="txtRepeatColumns" runat="server" /></td></tr>
    <tr ID="trHightOrWidth" runat="server"><td>尺寸：</td><td>宽 <asp:TextBox ID="txtWidth" runat="server" /> 高 <asp:TextBox ID="txtHeight" runat="server" /></td></tr>
    <tr ID="trAdvHtml" runat="server"><td>广告代码：</td><td><Kindeditor:KindeditorControl ID="fcContent" runat="server" /></td></tr>
  </table>
  <p><asp:Button ID="btnUpdateAdvPosition" runat="server" Text="保存" /></p>
</div>
