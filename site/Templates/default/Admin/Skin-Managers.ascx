<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Backstage" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="ajaxToolkit" Namespace="AjaxControlToolkit" Assembly="AjaxControlToolkit" %>
<div class="managers">
  <h2>管理员列表</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Backstage:ManagerSearch ID="managerSearch" runat="server">
    <SkinTemplate>
      <p>
        用户名：<asp:TextBox ID="txtSearchText" runat="server" />
        部门：<Backstage:RoleDropDownList ID="dropRolesList" runat="server" />
        每页显示：<Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" />
        <asp:Button ID="btnSearchButton" runat="server" Text="查询" />
      </p>
    </SkinTemplate>
  </Backstage:ManagerSearch>
  <Lanvoza:CustomGridView ID="grdManager" runat="server" AutoGenerateColumns="false" DataKeyNames="UserId" EmptyDataText="没有找到管理员">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:TemplateField HeaderText="用户名">
        <ItemTemplate><asp:Label ID="lblUserName" runat="server" Text='<%# Eval("Username") %>' /></ItemTemplate>
      </asp:TemplateField>
      <asp:BoundField HeaderText="电子邮件" DataField="Email" />
      <asp:BoundField HeaderText="注册时间" DataField="DateCreated" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate>
          <asp:LinkButton ID="lkbGroup" runat="server" CommandName="lkbtnUserGroupSettings" Text="所属部门" />
          <a href='/admin/store/EditManager.aspx?userId=<%# Eval("UserId") %>'>编辑</a>
          <asp:LinkButton ID="lkbDelete" runat="server" CommandName="Delete" Text="删除" />
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </Lanvoza:CustomGridView>
  <p><asp:Button ID="lkbDelectCheck" runat="server" Text="删除选中" /> 第 <Lanvoza:CurrentPage ID="currentPage" runat="server" /> 页</p>
  <UI:Pager ID="pager" runat="server" />
  <asp:Panel ID="pnlPurview" runat="server">
    <p>管理员：<asp:Label ID="lblCurrentUserNameText" runat="server" /></p>
    <p>未加入的部门：<asp:ListBox ID="lstUserTable" runat="server" /> <asp:Button ID="btnAddPurview" runat="server" Text="加入" />
       已加入的部门：<asp:ListBox ID="lstAddUserTable" runat="server" /> <asp:Button ID="btnRemovePurview" runat="server" Text="移出" /></p>
  </asp:Panel>
  <ajaxToolkit:ModalPopupExtender ID="mpeEditUserPurviewExtender" runat="server" TargetControlID="lblCurrentUserNameText" PopupControlID="pnlPurview" />
</div>
