<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Backstage" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<div class="selectgifttype">
  <h2>选择礼品类型</h2>
  <p><Backstage:GiftTypeRadioButtonList ID="radlGiftType" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal" /></p>
  <p><asp:Button ID="btnSelect" runat="server" Text="下一步" /></p>
</div>
