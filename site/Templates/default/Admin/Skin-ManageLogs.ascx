<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="managelogs">
  <h2>操作日志</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>
    操作人：<Lanvoza:LogsUserNameDropDownList ID="dropOperationUserNames" runat="server" />
    时间：<Lanvoza:WebCalendar ID="calenderFromDate" runat="server" /> 至 <Lanvoza:WebCalendar ID="calenderToDate" runat="server" />
    <asp:Button ID="btnQueryLogs" runat="server" Text="查询" />
  </p>
  <Lanvoza:CustomGridView ID="grdManageLogs" runat="server" AutoGenerateColumns="false" DataKeyNames="LogId" SortOrderBy="LogId" SortOrder="Desc" EmptyDataText="没有操作日志">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="时间" DataField="AddedTime" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
      <asp:BoundField HeaderText="操作人" DataField="UserName" />
      <asp:BoundField HeaderText="IP 地址" DataField="IPAddress" />
      <asp:BoundField HeaderText="内容" DataField="Description" />
      <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </Lanvoza:CustomGridView>
  <p><asp:LinkButton ID="lkbDeleteCheck" runat="server" Text="删除选中" /> <asp:LinkButton ID="lkbDeleteAll" runat="server" Text="全部删除" /></p>
  <UI:Pager ID="pager" runat="server" />
</div>
