<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="editshipper">
  <h2>编辑发货信息</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>发货点：<asp:TextBox ID="txtShipperTag" runat="server" /> 发货人：<asp:TextBox ID="txtShipperName" runat="server" /></p>
  <p>地区：<Lanvoza:RegionSelector ID="ddlReggion" runat="server" /> 地址：<asp:TextBox ID="txtAddress" runat="server" /></p>
  <p>手机：<asp:TextBox ID="txtCellPhone" runat="server" /> 电话：<asp:TextBox ID="txtTelPhone" runat="server" /> 邮编：<asp:TextBox ID="txtZipcode" runat="server" /></p>
  <p>默认发货信息：<UI:YesNoRadioButtonList ID="chkIsDefault" runat="server" RepeatLayout="Flow" /></p>
  <p>备注：<asp:TextBox ID="txtRemark" runat="server" /></p>
  <p><asp:Button ID="btnEditShipper" runat="server" Text="保存" /></p>
</div>
