<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="orderlookupitems">
  <h2>订单选项内容：<asp:Label ID="lookupListName" runat="server" /></h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <asp:GridView ID="grdOrderLookupItems" runat="server" AutoGenerateColumns="false" DataKeyNames="LookupItemId" EmptyDataText="还没有选项内容">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="名称" DataField="Name" />
      <asp:TemplateField HeaderText="附加费用">
        <ItemTemplate><asp:Label ID="lblPercentageAppendMoney" runat="server" /><Lanvoza:FormatedMoneyLabelForAdmin ID="lblAppendMoney" runat="server" Money='<%# Eval("AppendMoney") %>' /></ItemTemplate>
      </asp:TemplateField>
      <asp:BoundField HeaderText="备注" DataField="Remark" />
      <asp:CommandField HeaderText="操作" ShowEditButton="true" EditText="编辑" ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </asp:GridView>
  <p><asp:Button ID="lkbDelectCheck" runat="server" Text="删除" /> <asp:LinkButton ID="lkbAddItem" runat="server" Text="添加选项内容" /></p>
  <h3><asp:Literal ID="litAddLookupListItem" runat="server" /></h3>
  <p>名称：<asp:TextBox ID="txtName" runat="server" /></p>
  <p>需要顾客填写：<UI:YesNoRadioButtonList ID="radlUserInput" runat="server" RepeatLayout="Flow" /></p>
  <asp:Panel ID="pnlTrue" runat="server">
    <p>填写标题：<asp:TextBox ID="txtUserInputTitle" runat="server" /> 可不填：<UI:YesNoRadioButtonList ID="radlInputNothing" runat="server" RepeatLayout="Flow" /></p>
  </asp:Panel>
  <p>附加费用：<asp:TextBox ID="txtAppendMoney" runat="server" /> <Lanvoza:CalculateModeRadioButtonList ID="radlCalculateMode" runat="server" RepeatLayout="Flow" /></p>
  <p>备注：<asp:TextBox ID="txtRemark" runat="server" /></p>
  <p><asp:Button ID="btnCreate" runat="server" Text="添加" /> <asp:Button ID="btnUpdate" runat="server" Text="保存" /> <asp:Button ID="btnCancel" runat="server" Text="取消" /></p>
</div>
