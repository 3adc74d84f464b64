<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="producttypes">
  <h2>商品类型</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>
    类型名称：<Lanvoza:DefaultButtonTextBox ID="txtSearchText" runat="server" />
    每页显示：<Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" />
    <asp:Button ID="btnSearchButton" runat="server" Text="查询" />
  </p>
  <Lanvoza:CustomGridView ID="grdProductTypes" runat="server" AutoGenerateColumns="false" DataKeyNames="TypeId" EmptyDataText="还没有商品类型">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:TemplateField HeaderText="编号"><ItemTemplate><span class="typeId"><%# Eval("TypeId") %></span></ItemTemplate></asp:TemplateField>
      <asp:BoundField HeaderText="类型名称" DataField="TypeName" />
      <asp:BoundField HeaderText="备注" DataField="Remark" />
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate>
          <asp:LinkButton ID="lkbEdit" runat="server" CommandName="EditType" Text="编辑" />
          <asp:LinkButton ID="lkbDelete" runat="server" CommandName="Delete" Text="删除" />
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </Lanvoza:CustomGridView>
  <p><Lanvoza:DeleteImageLinkButton ID="lkbDelectCheck" runat="server" Text="删除选中" /> <asp:LinkButton ID="btnExport" runat="server" Text="导出选中" OnClientClick="ExportProductTypes();" /><asp:HiddenField ID="hdExportIds" runat="server" /></p>
  <UI:Pager ID="pager" runat="server" />
  <script type="text/javascript">
    // Puts the numbers of the ticked types into hdExportIds ("1,3,") for the export.
    function ExportProductTypes() {
      var inputs = document.getElementsByTagName("input"), ids = "", hidden = null;
      for (var i = 0; i < inputs.length; i++) {
        if (/\$hdExportIds$/.test(inputs[i].name)) { hidden = inputs[i]; }
        if (inputs[i].type == "checkbox" && inputs[i].checked && /\$checkboxCol$/.test(inputs[i].name)) {
          ids += inputs[i].parentNode.parentNode.querySelector(".typeId").innerHTML + ",";
        }
      }
      hidden.value = ids;
    }
  </script>
  <h3><asp:Label ID="lblAddArticleCategoryiesTitle" runat="server" /></h3>
  <asp:TextBox ID="txtTypeId" runat="server" style="display:none" />
  <table>
    <tr><td>类型名称：</td><td><asp:TextBox ID="txtTypeName" runat="server" /></td></tr>
    <tr><td>关联品牌：</td><td><Lanvoza:BrandCategoriesCheckBoxList ID="chkBrandCategories" runat="server" /></td></tr>
    <tr><td>备注：</td><td><asp:TextBox ID="txtRemark" runat="server" TextMode="MultiLine" /></td></tr>
  </table>
  <p><asp:Button ID="btnAddProductType" runat="server" Text="添加" /> <asp:Button ID="btnEditProductType" runat="server" Text="保存" /> <asp:Button ID="btnCancel" runat="server" Text="取消" /></p>
</div>
