<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="jobsreports">
  <h2>计划任务</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>创建时间：<Lanvoza:FormatedTimeLabel ID="litCreateTime" runat="server" /> 上次开始：<Lanvoza:FormatedTimeLabel ID="litLastStart" runat="server" /> 上次结束：<Lanvoza:FormatedTimeLabel ID="litLastStop" runat="server" /></p>
  <p>正在运行：<asp:Literal ID="litIsRunning" runat="server" /> 间隔（分钟）：<asp:Literal ID="litInterval" runat="server" /></p>
  <h3>共享线程任务</h3>
  <asp:GridView ID="grdSharedThreadJob" runat="server" AutoGenerateColumns="false" EmptyDataText="没有任务">
    <Columns>
      <asp:BoundField HeaderText="任务" DataField="Name" />
      <asp:BoundField HeaderText="间隔（分钟）" DataField="Minutes" />
      <asp:BoundField HeaderText="上次开始" DataField="LastStarted" />
      <asp:BoundField HeaderText="上次成功" DataField="LastSucceeded" />
    </Columns>
  </asp:GridView>
  <h3>独立线程任务</h3>
  <asp:GridView ID="grdSingleThreadJob" runat="server" AutoGenerateColumns="false" EmptyDataText="没有任务">
    <Columns>
      <asp:BoundField HeaderText="任务" DataField="Name" />
      <asp:BoundField HeaderText="间隔（分钟）" DataField="Minutes" />
      <asp:BoundField HeaderText="上次开始" DataField="LastStarted" />
      <asp:BoundField HeaderText="上次成功" DataField="LastSucceeded" />
    </Columns>
  </asp:GridView>
</div>
