<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="../User/Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="onlineservice">
  <h1>在线客服</h1>
  <Lanvoza:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:CustomGridView ID="grdOnlineServiceItem" runat="server" AutoGenerateColumns="false" DataKeyNames="ServiceId" EmptyDataText="还没有在线客服">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="客服名称" DataField="ServiceName" />
      <asp:BoundField HeaderText="客服账号" DataField="ServiceAccount" />
      <asp:TemplateField HeaderText="类型"><ItemTemplate><asp:Literal ID="litShopType" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:ButtonField HeaderText="排序" CommandName="Rise" Text="上移" />
      <asp:ButtonField CommandName="Fall" Text="下移" />
      <asp:CommandField HeaderText="操作" ShowEditButton="true" EditText="编辑" ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </Lanvoza:CustomGridView>
  <p><asp:LinkButton ID="lkbtnDeleteCheck" runat="server" Text="删除选中" /></p>
  <h2><asp:Literal ID="lblUserGroupTitle" runat="server" /></h2>
  <p>客服名称：<asp:TextBox ID="txtServiceName" runat="server" /></p>
  <p>客服类型：<Lanvoza:OnlineServiceTypeDropDownList ID="dropShopType" runat="server" /></p>
  <p>客服账号：<asp:TextBox ID="txtServiceAccount" runat="server" /></p>
  <p>显示：<UI:YesNoRadioButtonList ID="radioShowLinks" runat="server" /></p>
  <p>排序：<Lanvoza:DefaultButtonTextBox ID="txtaddDisplaySequence" runat="server" /></p>
  <p><asp:Button ID="btnSubmit" runat="server" /> <asp:Button ID="btnCancel" runat="server" Text="取消" /></p>
</div>
