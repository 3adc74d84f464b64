<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="etaofeedindex">
  <h2>一淘商品数据</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <table>
    <tr><td>卖家 ID：</td><td><asp:TextBox ID="txtSellerId" runat="server" /></td></tr>
    <tr><td>生成商品数据：</td><td><UI:YesNoRadioButtonList ID="rdobltIsCreateFeed" runat="server" /></td></tr>
    <tr ID="incDir" runat="server"><td>增量数据：</td><td><asp:Label ID="lblEtaoFeedInc" runat="server" /></td></tr>
    <tr ID="fulDir" runat="server"><td>全量数据：</td><td><asp:Label ID="lblEtaoFeedFull" runat="server" /></td></tr>
  </table>
  <p><asp:Button ID="btnSave" runat="server" Text="保存" /></p>
  <p>验证文件：<asp:FileUpload ID="fudVerifyFile" runat="server" /> <asp:Button ID="btnUpLoad" runat="server" Text="上传" /></p>
</div>
