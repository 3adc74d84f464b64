<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<div class="rechargeforagent">
  <h2>代理商预付款加款</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>代理商：<asp:Literal ID="litUserNames" runat="server" /></p>
  <p>可用余额：<Lanvoza:FormatedMoneyLabelForAdmin ID="lblUseableBalance" runat="server" /></p>
  <p>加款金额：<asp:TextBox ID="txtReCharge" runat="server" /></p>
  <p>备注：<asp:TextBox ID="txtRemark" runat="server" /></p>
  <p><asp:Button ID="btnReChargeOK" runat="server" Text="确定" /></p>
</div>
