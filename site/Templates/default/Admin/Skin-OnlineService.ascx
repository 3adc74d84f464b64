<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Backstage" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="onlineservice">
  <h2>在线客服</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:CustomGridView ID="grdOnlineServiceItem" runat="server" AutoGenerateColumns="false" DataKeyNames="ServiceId" EmptyDataText="还没有在线客服">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="客服名称" DataField="ServiceName" HtmlEncode="false" />
      <asp:BoundField HeaderText="客服账号" DataField="ServiceAccount" HtmlEncode="false" />
      <asp:TemplateField HeaderText="类型"><ItemTemplate><asp:Literal ID="litShopType" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="显示">
        <ItemTemplate><asp:LinkButton ID="lkbShow" runat="server" CommandName="SetYesOrNo" Text='<%# (bool)Eval("IsShowItem") ? "是" : "否" %>' /></ItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate>
          <asp:LinkButton ID="lkbRise" runat="server" CommandName="Rise" Text="上移" />
          <asp:LinkButton ID="lkbFall" runat="server" CommandName="Fall" Text="下移" />
          <asp:LinkButton ID="lkbEdit" runat="server" CommandName="Edit" Text="编辑" />
          <asp:LinkButton ID="lkbDelete" runat="server" CommandName="Delete" Text="删除" />
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </Lanvoza:CustomGridView>
  <p><asp:Button ID="lkbtnDeleteCheck" runat="server" Text="删除选中" /></p>
  <h3><asp:Literal ID="lblUserGroupTitle" runat="server" Text="添加在线客服" /></h3>
  <p>客服名称：<asp:TextBox ID="txtServiceName" runat="server" /></p>
  <p>客服类型：<Backstage:OnlineServiceTypeDropDownList ID="dropShopType" runat="server" /></p>
  <p>客服账号：<asp:TextBox ID="txtServiceAccount" runat="server" /></p>
  <p>显示顺序：<Lanvoza:DefaultButtonTextBox ID="txtaddDisplaySequence" runat="server" Text="1" /></p>
  <p>是否显示：<UI:YesNoRadioButtonList ID="radioShowLinks" runat="server" /></p>
  <p><asp:Button ID="btnSubmit" runat="server" Text="添加" /> <asp:Button ID="btnCancel" runat="server" Text="取消" /></p>
</div>
