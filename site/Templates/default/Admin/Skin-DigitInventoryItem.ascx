<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="digitinventoryitem">
  <h2>卡号库存：<asp:Label ID="lblProductName" runat="server" /></h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>到期时间早于：<Lanvoza:WebCalendar ID="calDueTime" runat="server" /> <asp:Button ID="btnSearch" runat="server" Text="查询" /> <asp:Button ID="lkbAddProductCard" runat="server" Text="添加卡号" /></p>
  <asp:GridView ID="grdDigitCardItem" runat="server" AutoGenerateColumns="false" DataKeyNames="CardId,ProductId" EmptyDataText="还没有卡号">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:TemplateField HeaderText="卡号"><ItemTemplate><asp:Label ID="lblNumero" runat="server" Text='<%# Eval("Numero") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="密码"><ItemTemplate><asp:Label ID="lblPassWord" runat="server" Text='<%# Eval("Password") %>' /></ItemTemplate></asp:TemplateField>
      <asp:BoundField HeaderText="入库时间" DataField="WarehousingTime" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:BoundField HeaderText="到期时间" DataField="DueTime" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:CommandField HeaderText="操作" ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </asp:GridView>
  <p><asp:Button ID="lkbDelectCheck" runat="server" Text="删除选中" /> <Lanvoza:CurrentPage ID="currentPage" runat="server" /></p>
  <UI:Pager ID="pager" runat="server" />
</div>
