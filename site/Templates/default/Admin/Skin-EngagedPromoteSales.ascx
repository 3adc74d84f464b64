<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="engagedpromotesales">
  <h2>进行中的促销活动</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:CustomGridView ID="grdPromoteSales" runat="server" AutoGenerateColumns="false" DataKeyNames="ActivityId" EmptyDataText="没有进行中的促销活动">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="活动名称" DataField="Name" />
      <asp:TemplateField HeaderText="活动类型">
        <ItemTemplate><asp:Label ID="lblPromoteType" runat="server" Text='<%# Eval("PromoteType", "{0:D}") %>' Visible="false" /><asp:Label ID="lblPromoteTypeName" runat="server" /></ItemTemplate>
      </asp:TemplateField>
      <asp:BoundField HeaderText="开始日期" DataField="StartTime" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:BoundField HeaderText="结束日期" DataField="ClosingTime" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate><asp:HyperLink ID="lnkEdit" runat="server" Text="编辑" /> <asp:HyperLink ID="lnkAddEditProduct" runat="server" Visible="false" /></ItemTemplate>
      </asp:TemplateField>
      <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </Lanvoza:CustomGridView>
  <p><asp:LinkButton ID="lbtnDeleteCheck" runat="server" Text="删除" /> <Lanvoza:CurrentPage ID="currentPage" runat="server" /></p>
  <UI:Pager ID="pager" runat="server" />
</div>
