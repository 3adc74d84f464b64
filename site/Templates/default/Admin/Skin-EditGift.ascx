<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Backstage" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<%@ Register TagPrefix="FCKeditorV2" Namespace="FredCK.FCKeditorV2" Assembly="FredCK.FCKeditorV2" %>
<div class="editgift">
  <h2>编辑礼品</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Backstage:GiftView ID="giftView" runat="server">
    <SkinTemplate>
      <table>
        <tr><td>礼品名称：</td><td><asp:TextBox ID="txtGiftName" runat="server" /></td></tr>
        <tr><td>商家编码：</td><td><asp:TextBox ID="txtSKU" runat="server" /></td></tr>
        <tr id="tblrUnit" runat="server"><td>计量单位：</td><td><asp:TextBox ID="txtUnit" runat="server" /></td></tr>
        <tr id="tblrWeight" runat="server"><td>重量：</td><td><asp:TextBox ID="txtWeight" runat="server" /></td></tr>
        <tr id="tblrStock" runat="server"><td>库存：</td><td><asp:TextBox ID="txtStock" runat="server" /></td></tr>
        <tr><td>兑换积分：</td><td><asp:TextBox ID="txtExchangePoints" runat="server" /></td></tr>
        <tr><td>成本价：</td><td><asp:TextBox ID="txtCostPrice" runat="server" /></td></tr>
        <tr><td>市场价：</td><td><asp:TextBox ID="txtMarketPrice" runat="server" /></td></tr>
        <tr><td>一口价：</td><td><asp:TextBox ID="txtSalePrice" runat="server" /></td></tr>
        <tr><td>图片：</td><td><asp:FileUpload ID="imageUpload" runat="server" /></td></tr>
        <tr><td>简单介绍：</td><td><asp:TextBox ID="txtShortDescription" runat="server" TextMode="MultiLine" /></td></tr>
        <tr><td>详细介绍：</td><td><FCKeditorV2:FCKeditor ID="fcDescription" runat="server" /></td></tr>
        <tr><td>页面标题：</td><td><asp:TextBox ID="txtGiftTitle" runat="server" /></td></tr>
        <tr><td>页面描述：</td><td><asp:TextBox ID="txtTitleDescription" runat="server" /></td></tr>
        <tr><td>页面关键字：</td><td><asp:TextBox ID="txtTitleKeywords" runat="server" /></td></tr>
      </table>
    </SkinTemplate>
  </Backstage:GiftView>
  <p><asp:Button ID="btnUpdate" runat="server" Text="保存" /></p>
</div>
