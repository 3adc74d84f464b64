<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="currencys">
  <h2>币种管理</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <asp:GridView ID="grdCurrencyList" runat="server" AutoGenerateColumns="false" DataKeyNames="Code" EmptyDataText="还没有币种">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="代码" DataField="Code" />
      <asp:BoundField HeaderText="名称" DataField="Name" />
      <asp:BoundField HeaderText="符号" DataField="Symbol" />
      <asp:BoundField HeaderText="汇率" DataField="ExchangeRate" />
      <asp:CommandField HeaderText="操作" ShowEditButton="true" EditText="编辑" ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </asp:GridView>
  <p><asp:Button ID="lkbtnDeleteCheck" runat="server" Text="删除" /></p>
  <h3><asp:Literal ID="lblCurrencyTitle" runat="server" /></h3>
  <p>币种：<Lanvoza:SupportedCurrencyDropDownList ID="dropCurrency" runat="server" AutoPostBack="true" /></p>
  <p>名称：<asp:TextBox ID="txtCurrencyName" runat="server" /> 符号：<asp:TextBox ID="txtCurrencySymbol" runat="server" /> 汇率：<asp:TextBox ID="txtExchangeRate" runat="server" /></p>
  <p><asp:Button ID="btnSubmitCurrencys" runat="server" Text="添加" /> <asp:Button ID="btnCanel" runat="server" Text="取消" /></p>
</div>
