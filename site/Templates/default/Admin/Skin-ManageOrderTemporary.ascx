<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="manageordertemporary">
  <h2>临时订单</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>
    会员名：<asp:TextBox ID="txtUserName" runat="server" />
    订单编号：<asp:TextBox ID="txtOrderId" runat="server" />
    下单时间：<Lanvoza:Calendar ID="calendarStartDate" runat="server" /> 至 <Lanvoza:Calendar ID="calendarEndDate" runat="server" />
    每页显示：<Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" />
    <asp:LinkButton ID="btnSearchButton" runat="server" Text="查询" />
  </p>
  <Lanvoza:CustomGridView ID="grdOrders" runat="server" AutoGenerateColumns="false" DataKeyNames="OrderId" EmptyDataText="没有临时订单">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="订单编号" DataField="OrderId" />
      <asp:BoundField HeaderText="会员名" DataField="UserName" />
      <asp:BoundField HeaderText="下单时间" DataField="OrderDate" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
      <asp:BoundField HeaderText="商品金额" DataField="Amount" DataFormatString="{0:F2}" />
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate><asp:HyperLink ID="hlinkEdit" runat="server" Text="继续下单" NavigateUrl='<%# "/admin/sales/EditOrderLineItem.aspx?orderId=" + Eval("OrderId") %>' /></ItemTemplate>
      </asp:TemplateField>
      <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </Lanvoza:CustomGridView>
  <p><asp:Button ID="lkbtnDeleteCheck" runat="server" Text="删除选中" /> <Lanvoza:CurrentPage ID="currentPage" runat="server" /></p>
  <UI:Pager ID="pager" runat="server" />
</div>
