<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="productconsultationsmanage">
  <h2>待回复的商品咨询</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:ProductSearch ID="productSearch" runat="server">
    <SkinTemplate>
      <p>
        商品名称：<asp:TextBox ID="txtSearchText" runat="server" />
        商家编码：<asp:TextBox ID="txtSKU" runat="server" />
        <Lanvoza:ProductCategoriesDropDownList ID="dropCategories" runat="server" />
        每页显示：<Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" />
        <asp:Button ID="btnSearch" runat="server" Text="查询" />
      </p>
    </SkinTemplate>
  </Lanvoza:ProductSearch>
  <Lanvoza:CustomGridView ID="grdConsultation" runat="server" AutoGenerateColumns="false" DataKeyNames="ConsultationId" EmptyDataText="没有待回复的咨询">
    <Columns>
      <asp:BoundField HeaderText="编号" DataField="ConsultationId" />
      <asp:BoundField HeaderText="咨询内容" DataField="ConsultationText" />
      <asp:BoundField HeaderText="咨询人" DataField="UserName" />
      <asp:BoundField HeaderText="咨询时间" DataField="ConsultationDate" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
      <asp:TemplateField HeaderText="回复"><ItemTemplate><a href="javascript:void(0);" onclick="ReplyConsultation(<%# Eval("ConsultationId") %>, this);">回复</a></ItemTemplate></asp:TemplateField>
      <asp:CommandField HeaderText="操作" ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </Lanvoza:CustomGridView>
  <UI:Pager ID="pager" runat="server" />
  <UI:Dialog ID="dlgConsultation" runat="server" Title="回复咨询">
    <Content>
      <asp:TextBox ID="lblSaveConsultationId" runat="server" style="display:none" />
      <p>咨询内容：<asp:TextBox ID="lblReplyAsk" runat="server" ReadOnly="true" /></p>
      <p>回复内容：<asp:TextBox ID="txtReplyTextForm" runat="server" TextMode="MultiLine" /></p>
      <p><asp:Button ID="btnAgreeRequest" runat="server" Text="回复" /></p>
    </Content>
  </UI:Dialog>
  <script type="text/javascript">
    // The dialog's hidden box takes the question's id, its read-only box the question of the row.
    function ReplyConsultation(consultationId, link) {
      document.querySelector("input[id$='lblSaveConsultationId']").value = consultationId;
      document.querySelector("input[id$='lblReplyAsk']").value = link.parentNode.parentNode.cells[1].textContent;
      window['dlgConsultation'].show();
    }
  </script>
</div>
