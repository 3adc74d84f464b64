<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="productimport">
  <h2>导入商品</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <table>
    <tr><td>商品文件(XML)：</td><td><asp:FileUpload ID="fileImport" runat="server" /></td></tr>
    <tr><td>设置成本价：</td><td><asp:RadioButtonList ID="rblCostPrice" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal"><asp:ListItem Value="False" Selected="True">否</asp:ListItem><asp:ListItem Value="True">是</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td>成本价 =</td><td>
      <asp:DropDownList ID="dropCostPriceType" runat="server"><asp:ListItem Value="MarketPrice">市场价</asp:ListItem><asp:ListItem Value="SalePrice">销售价</asp:ListItem></asp:DropDownList>
      <asp:DropDownList ID="dropCostPriceOpreate" runat="server"><asp:ListItem Value="+">+</asp:ListItem><asp:ListItem Value="-">-</asp:ListItem><asp:ListItem Value="*">&#215;</asp:ListItem><asp:ListItem Value="/">&#247;</asp:ListItem></asp:DropDownList>
      <asp:TextBox ID="txtCostPrice" runat="server" /></td></tr>
  </table>
  <script type="text/javascript">function onCostPriceFocus() { }</script>
  <p><asp:Button ID="btnUploadButton" runat="server" Text="导入" /></p>
</div>
