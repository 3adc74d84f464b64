<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Kind" Namespace="kindeditor.Net" Assembly="kindeditor.Net" %>
<table class="paymentmodeview">
  <tr><td>支付接口：</td><td><Lanvoza:PayInterfaceDropDownList ID="dropPayInterface" runat="server" AutoPostBack="true" /></td></tr>
  <tr id="tblrImage" runat="server"><td>申请：</td><td><asp:HyperLink ID="hlinkImage" runat="server" Target="_blank"><asp:Label ID="lblimage" runat="server" /></asp:HyperLink></td></tr>
  <tr><td>支付方式名称：</td><td><asp:TextBox ID="txtName" runat="server" /></td></tr>
  <tr id="tblrMerchantCode" runat="server"><td>商户号：</td><td><asp:TextBox ID="txtMerchantCode" runat="server" /></td></tr>
  <tr><td>收款邮箱：</td><td><asp:TextBox ID="txtEmailAddress" runat="server" /></td></tr>
  <tr id="tblrSecretKey" runat="server"><td>商户密钥：</td><td><asp:TextBox ID="txtSecretKey" runat="server" /></td></tr>
  <tr id="tblrSecondKey" runat="server"><td>第二密钥：</td><td><asp:TextBox ID="txtSecondKey" runat="server" /></td></tr>
  <tr id="tblrPassword" runat="server"><td>密码：</td><td><asp:TextBox ID="txtPassword" runat="server" /></td></tr>
  <tr id="tblrPartner" runat="server"><td>合作者身份：</td><td><asp:TextBox ID="txtPartner" runat="server" /></td></tr>
  <tr><td>手续费：</td><td><asp:TextBox ID="txtCharge" runat="server" /> <asp:CheckBox ID="chkIsPercent" runat="server" Text="按百分比收取" /></td></tr>
  <tr><td>显示顺序：</td><td><asp:TextBox ID="txtDisplaySequence" runat="server" /></td></tr>
  <tr><td>描述：</td><td><Kind:KindeditorControl ID="fcContent" runat="server" /></td></tr>
</table>
