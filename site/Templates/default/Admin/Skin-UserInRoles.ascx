<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Backstage" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="userinroles">
  <h2>部门员工：<asp:Literal ID="lblRoleName" runat="server" /></h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:CustomGridView ID="grdUserList" runat="server" AutoGenerateColumns="false" DataKeyNames="UserId" EmptyDataText="部门里还没有员工">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="用户名" DataField="Username" />
      <asp:BoundField HeaderText="电子邮件" DataField="Email" />
      <asp:TemplateField HeaderText="操作"><ItemTemplate><asp:LinkButton ID="lkbDelete" runat="server" CommandName="Delete" Text="移出部门" /></ItemTemplate></asp:TemplateField>
    </Columns>
  </Lanvoza:CustomGridView>
  <p><asp:Button ID="lkbDelectCheck" runat="server" Text="移出选中" /> 第 <Lanvoza:CurrentPage ID="currentPage" runat="server" /> 页</p>
  <UI:Pager ID="pager" runat="server" />
  <h3>加入员工</h3>
  <Backstage:ManagerSearch ID="managerSearch" runat="server">
    <SkinTemplate>
      <p>
        用户名：<asp:TextBox ID="txtSearchText" runat="server" />
        每页显示：<Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" />
        <asp:Button ID="btnSearchButton" runat="server" Text="查询" />
      </p>
    </SkinTemplate>
  </Backstage:ManagerSearch>
  <asp:GridView ID="grdSearChUserList" runat="server" AutoGenerateColumns="false" DataKeyNames="UserId" EmptyDataText="没有可加入的员工">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkChoise" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:BoundField HeaderText="用户名" DataField="Username" />
      <asp:BoundField HeaderText="电子邮件" DataField="Email" />
    </Columns>
  </asp:GridView>
  <p><asp:Button ID="btnAddInRoles" runat="server" Text="加入部门" /> 第 <Lanvoza:CurrentPage ID="currentPage1" runat="server" /> 页</p>
  <UI:Pager ID="pager1" runat="server" />
</div>
