<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="datetimesettings">
  <h2>日期时间设置</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>时区：<Lanvoza:TimezoneDropDownList ID="dropTimezoneOffset" runat="server" /></p>
  <p>日期格式：<Lanvoza:DateFormatDropDownList ID="dropDateFormat" runat="server" /></p>
  <p>时间格式：<Lanvoza:TimeFormatDropDownList ID="dropTimeFormat" runat="server" /></p>
  <p><asp:Button ID="btnChangeDateTimeSettings" runat="server" Text="保存" /></p>
</div>
