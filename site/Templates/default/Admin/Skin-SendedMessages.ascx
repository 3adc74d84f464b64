<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="sendedmessages">
  <h2>已发送的消息</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <UI:Grid ID="messagesList" runat="server" AutoGenerateColumns="false" EmptyDataText="没有已发送的消息">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:TemplateField HeaderText="标题">
        <ItemTemplate><asp:Label ID="lblMessage" runat="server" Text='<%# Eval("SendMessageId") %>' Visible="false" /><%# Eval("Title") %></ItemTemplate>
      </asp:TemplateField>
      <asp:BoundField HeaderText="收件人" DataField="Addressee" />
      <asp:BoundField HeaderText="发送时间" DataField="PublishDate" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
      <asp:TemplateField HeaderText="操作"><ItemTemplate><asp:LinkButton ID="lkbDelete" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate></asp:TemplateField>
    </Columns>
  </UI:Grid>
  <p><asp:Button ID="btnDeleteSelect" runat="server" Text="删除选中" /></p>
  <UI:Pager ID="pager" runat="server" />
  <UI:Dialog ID="dialogMessage" runat="server" Title="消息内容"><Content></Content></UI:Dialog>
</div>
