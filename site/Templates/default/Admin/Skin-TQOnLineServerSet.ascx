<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Validator" Namespace="Lanvoza.Web.Validator" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="tqonlineserverset">
  <h2>TQ 在线客服</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>启用 TQ：<UI:YesNoRadioButtonList ID="ynrblEnableTQ" runat="server" /></p>
  <p>TQ 代码：<asp:TextBox ID="txtTQCode" runat="server" TextMode="MultiLine" /> <Validator:ValidateTarget ID="validatorTQCode" runat="server" ControlToValidate="txtTQCode" Nullable="true" /></p>
  <p><asp:Button ID="btnSet" runat="server" Text="保存" /></p>
</div>
