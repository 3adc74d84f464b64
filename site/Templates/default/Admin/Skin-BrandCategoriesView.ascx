<%@ Control Language="C#" %>
<div class="brandcategoriesview">
  <table>
    <tr><td>品牌名称：</td><td><asp:TextBox ID="txtBrandName" runat="server" /></td></tr>
    <tr><td>品牌官网：</td><td><asp:TextBox ID="txtOffAddress" runat="server" /></td></tr>
    <tr><td>品牌标志：</td><td><asp:FileUpload ID="fileUpload" runat="server" /></td></tr>
    <tr><td>品牌介绍：</td><td><asp:TextBox ID="txtBrandDescription" runat="server" TextMode="MultiLine" /></td></tr>
  </table>
</div>
