<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="overduepromotesales">
  <h2>已过期的促销活动</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Hi:PromoteSalesSearch ID="promoteSalesSearch" runat="server">
    <SkinTemplate>
      <p>
        活动名称：<asp:TextBox ID="txtPromoteSalesName" runat="server" />
        活动类型：<Lanvoza:PromoteTypeDropDownList ID="dropPromoteType" runat="server" />
        每页显示：<Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" />
        <asp:Button ID="btnSearchButton" runat="server" Text="查询" />
      </p>
    </SkinTemplate>
  </Hi:PromoteSalesSearch>
  <Lanvoza:CustomGridView ID="grdPromoteSales" runat="server" AutoGenerateColumns="false" DataKeyNames="ActivityId" EmptyDataText="没有已过期的促销活动">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="活动名称" DataField="Name" />
      <asp:TemplateField HeaderText="活动类型">
        <ItemTemplate><asp:Label ID="lblPromoteType" runat="server" Text='<%# Eval("PromoteType", "{0:D}") %>' Visible="false" /><asp:Label ID="lblPromoteTypeName" runat="server" /></ItemTemplate>
      </asp:TemplateField>
      <asp:BoundField HeaderText="开始日期" DataField="StartTime" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:BoundField HeaderText="结束日期" DataField="ClosingTime" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate><asp:HyperLink ID="lnkEdit" runat="server" Text="编辑" /></ItemTemplate>
      </asp:TemplateField>
      <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </Lanvoza:CustomGridView>
  <p><asp:LinkButton ID="lbtnDeleteCheck" runat="server" Text="删除" /> <Lanvoza:CurrentPage ID="currentPage" runat="server" /></p>
  <UI:Pager ID="pager" runat="server" />
</div>
