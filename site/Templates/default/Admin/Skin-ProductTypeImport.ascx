<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="producttypeimport">
  <h2>导入商品类型</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>类型文件(XML)：<asp:FileUpload ID="fileImport" runat="server" /> <asp:Button ID="btnUploadButton" runat="server" Text="上传" /></p>
  <Lanvoza:CustomGridView ID="grdProductTypes" runat="server" AutoGenerateColumns="false" Visible="false">
    <Columns>
      <asp:TemplateField HeaderText="类型名称"><ItemTemplate><asp:Label ID="lblTypeName" runat="server" Text='<%# Eval("TypeName") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="导入方式"><ItemTemplate><asp:DropDownList ID="ddlOption" runat="server" /> <asp:Label ID="lblTypeAlert" runat="server" /></ItemTemplate></asp:TemplateField>
    </Columns>
  </Lanvoza:CustomGridView>
  <p><asp:Button ID="btnConfirmButton" runat="server" Text="确认导入" Visible="false" /></p>
</div>
