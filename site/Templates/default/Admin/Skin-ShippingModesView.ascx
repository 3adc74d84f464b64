<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Kind" Namespace="kindeditor.Net" Assembly="kindeditor.Net" %>
<div class="shippingmodeview">
  <p>配送方式名称：<asp:TextBox ID="txtModeName" runat="server" /></p>
  <p>物流公司：<Lanvoza:ExpressDropDownList ID="dropExpressComputer" runat="server" /></p>
  <p>首重（克）：<asp:TextBox ID="txtWeight" runat="server" /> 首重价格：<asp:TextBox ID="txtPrice" runat="server" /></p>
  <p>加重（克）：<asp:TextBox ID="txtAddWeight" runat="server" /> 加重价格：<asp:TextBox ID="txtAddPrice" runat="server" /></p>
  <p>显示顺序：<asp:TextBox ID="txtDisplaySequence" runat="server" /></p>
  <p>支付方式：<asp:CheckBoxList ID="chkPayment" runat="server" RepeatLayout="Flow" /></p>
  <p>
    指定地区：<input type="text" id="txtRegion" runat="server" /><asp:TextBox ID="txtRegion_Id" runat="server" style="display:none" />
    首重价格：<asp:TextBox ID="txtRegionPrice" runat="server" /> 加重价格：<asp:TextBox ID="txtAddRegionPrice" runat="server" />
    <asp:Button ID="btnAdd" runat="server" Text="添加" />
    <asp:Button ID="btnSelect" runat="server" Text="选择地区" OnClientClick="return false;" />
    <asp:Button ID="btnHide" runat="server" Text="隐藏" OnClientClick="return false;" />
  </p>
  <asp:GridView ID="grdRegion" runat="server" AutoGenerateColumns="false">
    <Columns>
      <asp:BoundField HeaderText="地区" DataField="Regions" />
      <asp:TemplateField HeaderText="价格">
        <ItemTemplate>
          <asp:TextBox ID="txtRegionvalue_Id" runat="server" Text='<%# Eval("RegionsId") %>' style="display:none" />
          首重：<asp:TextBox ID="txtModeRegionPrice" runat="server" Text='<%# Eval("RegionPrice", "{0:F2}") %>' />
          加重：<asp:TextBox ID="txtModeRegionAddPrice" runat="server" Text='<%# Eval("RegionAddPrice", "{0:F2}") %>' />
        </ItemTemplate>
      </asp:TemplateField>
      <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </asp:GridView>
  <p>描述：<Kind:KindeditorControl ID="fck" runat="server" /></p>
</div>
