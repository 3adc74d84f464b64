<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="countdowns">
  <h2>限时抢购</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:CountDownsSearch ID="countDownSearch" runat="server">
    <SkinTemplate>
      <p>
        商品名称：<asp:TextBox ID="txtSearchText" runat="server" />
        <Lanvoza:GiftStatusRadioButtonList ID="radlIsGetForManage" runat="server" RepeatLayout="Flow" />
        每页显示：<Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" />
        <asp:Button ID="btnSearchButton" runat="server" Text="查询" />
      </p>
    </SkinTemplate>
  </Lanvoza:CountDownsSearch>
  <Lanvoza:CustomGridView ID="grdCountDowns" runat="server" AutoGenerateColumns="false" DataKeyNames="CountDownId" EmptyDataText="没有限时抢购活动">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="商品名称" DataField="ProductName" />
      <asp:BoundField HeaderText="抢购价" DataField="CountDownPrice" DataFormatString="{0:F2}" />
      <asp:BoundField HeaderText="结束时间" DataField="EndDate" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
      <asp:HyperLinkField HeaderText="编辑" Text="编辑" DataNavigateUrlFields="CountDownId" DataNavigateUrlFormatString="/admin/promotion/EditCountDown.aspx?CountDownId={0}" />
      <asp:TemplateField HeaderText="排序">
        <ItemTemplate>
          <asp:LinkButton ID="lkbRise" runat="server" CommandName="Rise" Text="上移" />
          <asp:LinkButton ID="lkbFall" runat="server" CommandName="Fall" Text="下移" />
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </Lanvoza:CustomGridView>
  <p><asp:Button ID="lkbDelectCheck" runat="server" Text="删除" /></p>
  <UI:Pager ID="pager" runat="server" />
</div>
