<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="selectuser">
  <h2>选择会员</h2>
  <p>会员名：<asp:TextBox ID="txtUserName" runat="server" /> <asp:Button ID="btnSearch" runat="server" Text="查询" /></p>
  <asp:GridView ID="grdUser" runat="server" AutoGenerateColumns="false" DataKeyNames="UserId" EmptyDataText="没有找到符合条件的会员">
    <Columns>
      <asp:TemplateField><ItemTemplate><Lanvoza:GroupRadioButton ID="radioButton" runat="server" GroupName="selectUser" /></ItemTemplate></asp:TemplateField>
      <asp:BoundField HeaderText="会员名" DataField="Username" />
      <asp:BoundField HeaderText="电子邮件" DataField="Email" />
    </Columns>
  </asp:GridView>
  <p><Lanvoza:CurrentPage ID="currentPage" runat="server" /></p>
  <UI:Pager ID="pager" runat="server" />
  <p><asp:Button ID="btnOk" runat="server" Text="确定" /></p>
</div>
