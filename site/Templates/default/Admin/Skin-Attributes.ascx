<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="attributes">
  <h2>商品属性</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>
    商品类型：<Lanvoza:ProductTypeDownList ID="dropProductTypeSeach" runat="server" />
    每页显示：<Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" />
    <asp:Button ID="btnSearchButton" runat="server" Text="查询" />
  </p>
  <Lanvoza:CustomGridView ID="grdAttribute" runat="server" AutoGenerateColumns="false" DataKeyNames="AttributeId" EmptyDataText="还没有商品属性">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="属性名称" DataField="AttributeName" HtmlEncode="false" />
      <asp:TemplateField HeaderText="使用方式"><ItemTemplate><asp:Label ID="lblUsageMode" runat="server" Text='<%# Eval("UsageMode") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="排序">
        <ItemTemplate>
          <asp:LinkButton ID="btnRise" runat="server" CommandName="Rise" Text="上移" />
          <asp:LinkButton ID="btnFall" runat="server" CommandName="Fall" Text="下移" />
        </ItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate>
          <asp:LinkButton ID="lkbEdit" runat="server" CommandName="Edit" Text="编辑" />
          <asp:LinkButton ID="lkbDelete" runat="server" CommandName="Delete" Text="删除" />
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </Lanvoza:CustomGridView>
  <p><asp:Button ID="lkbDelectCheck" runat="server" Text="删除选中" /></p>
  <UI:Pager ID="pager" runat="server" />
  <h3><asp:Literal ID="litAddAttrbute" runat="server" /></h3>
  <table>
    <tr><td>属性名称：</td><td><asp:TextBox ID="txtName" runat="server" /></td></tr>
    <tr><td>商品类型：</td><td><Lanvoza:ProductTypeDownList ID="dropProductType" runat="server" /></td></tr>
    <tr><td>使用方式：</td><td><Lanvoza:AttributeUseageModeRadioButtonList ID="radAttributeUseageMode" runat="server" /></td></tr>
    <tr id="trValues" runat="server"><td>属性值：</td><td><asp:TextBox ID="txtValues" runat="server" TextMode="MultiLine" /> <asp:Label ID="lblValuesHelp" runat="server" /></td></tr>
  </table>
  <p><asp:Button ID="btnCreate" runat="server" Text="添加" /> <asp:Button ID="btnCancel" runat="server" Text="取消" /></p>
</div>
