<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="regions">
  <h2>地区管理</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Hi:RegionsNavigation ID="regionNavigation" runat="server" />
  <asp:GridView ID="grdRegions" runat="server" AutoGenerateColumns="false" DataKeyNames="RegionId" EmptyDataText="还没有地区">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:HyperLinkField HeaderText="地区名称" DataTextField="RegionName" DataNavigateUrlFields="RegionId" DataNavigateUrlFormatString="/admin/sales/Regions.aspx?ParentId={0}" />
      <asp:BoundField HeaderText="显示顺序" DataField="DisplaySequence" />
      <asp:TemplateField HeaderText="排序">
        <ItemTemplate>
          <asp:LinkButton ID="lkbRise" runat="server" CommandName="Rise" Text="上移" />
          <asp:LinkButton ID="lkbFall" runat="server" CommandName="Fall" Text="下移" />
        </ItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate>
          <asp:LinkButton ID="lkbEdit" runat="server" CommandName="Edit" Text="编辑" />
          <asp:LinkButton ID="lkbDelete" runat="server" CommandName="Delete" Text="删除" />
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
  <p><asp:Button ID="lkbtnDeleteCheck" runat="server" Text="删除" /> <Lanvoza:CurrentPage ID="currentPage" runat="server" /></p>
  <UI:Pager ID="pager" runat="server" />
  <h3><asp:Literal ID="lblRegionsTitle" runat="server" /></h3>
  <table>
    <tr id="tblrAreas" runat="server" visible="false"><td>所属区域：</td><td><Hi:AreasDropDownList ID="dropAreas" runat="server" /></td></tr>
    <tr><td>地区名称：</td><td><asp:TextBox ID="txtRegionName" runat="server" /></td></tr>
    <tr><td>显示顺序：</td><td><asp:TextBox ID="txtDisplaySequence" runat="server" Text="1" /></td></tr>
  </table>
  <p>
    <asp:Button ID="btnSubmitRegions" runat="server" Text="添加" />
    <asp:Button ID="btnCancel" runat="server" Text="取消" />
  </p>
</div>
