<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="receivedmessages">
  <h2>收到的消息</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <UI:CallBack ID="GridCallBack" runat="server" />
  <UI:Grid ID="messagesList" runat="server" AutoGenerateColumns="false" EmptyDataText="没有收到的消息">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:TemplateField HeaderText="标题">
        <ItemTemplate><asp:Label ID="lblMessage" runat="server" Text='<%# Eval("ReceiveMessageId") %>' Visible="false" /><%# Eval("Title") %></ItemTemplate>
      </asp:TemplateField>
      <asp:BoundField HeaderText="内容" DataField="PublishContent" />
      <asp:BoundField HeaderText="收到时间" DataField="PublishDate" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
    </Columns>
  </UI:Grid>
  <p><asp:Button ID="btnDeleteSelect" runat="server" Text="删除选中" /></p>
  <UI:CallBack ID="PagerCallBack" runat="server" />
  <UI:Pager ID="pager" runat="server" />
  <UI:Dialog ID="dialogMessage" runat="server" Title="回复消息">
    <Content>
      <UI:CallBack ID="CB_MessageReply" runat="server">
        <Content>
          <UI:TemplatedList ID="dlstMessageReply" runat="server">
            <ItemTemplate><p><%# Eval("Title") %>：<%# Eval("PublishContent") %></p></ItemTemplate>
          </UI:TemplatedList>
        </Content>
      </UI:CallBack>
    </Content>
  </UI:Dialog>
</div>
