<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="balancedetailsstatistics">
  <h2>预付款统计</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>
    交易时间：<Lanvoza:WebCalendar ID="calendarStart" runat="server" /> 至 <Lanvoza:WebCalendar ID="calendarEnd" runat="server" />
    <asp:Button ID="btnQueryBalanceDetails" runat="server" Text="查询" /> <asp:Button ID="btnCreateReport" runat="server" Text="生成报表" />
  </p>
  <Lanvoza:CustomGridView ID="grdBalanceDetails" runat="server" AutoGenerateColumns="false" DataKeyNames="JournalNumber" EmptyDataText="没有预付款明细">
    <Columns>
      <asp:BoundField HeaderText="流水号" DataField="JournalNumber" />
      <asp:TemplateField HeaderText="会员"><ItemTemplate><a href="javascript:void(0);" onclick="ShowUserBalanceDetails(this.textContent);"><%# HttpUtility.HtmlEncode(Eval("UserName", "{0}")) %></a></ItemTemplate></asp:TemplateField>
      <asp:BoundField HeaderText="交易时间" DataField="TradeDate" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
      <asp:BoundField HeaderText="收入" DataField="Income" DataFormatString="{0:F2}" />
      <asp:BoundField HeaderText="支出" DataField="Expenses" DataFormatString="{0:F2}" />
      <asp:BoundField HeaderText="余额" DataField="Balance" DataFormatString="{0:F2}" />
    </Columns>
  </Lanvoza:CustomGridView>
  <UI:Pager ID="pager" runat="server" />
  <UI:Dialog ID="dialogMessage" runat="server" Title="按会员查询">
    <Content>
      会员名：<input type="text" id="txtUserName" runat="server" />
      <UI:CallBack ID="CB_cbGrdBalanceDetailList" runat="server">
        <Content>
          <UI:Grid ID="cbGrdBalanceDetailList" runat="server" AutoGenerateColumns="false">
            <Columns>
              <asp:BoundField HeaderText="交易时间" DataField="TradeDate" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
              <asp:BoundField HeaderText="收入" DataField="Income" DataFormatString="{0:F2}" />
              <asp:BoundField HeaderText="余额" DataField="Balance" DataFormatString="{0:F2}" />
            </Columns>
          </UI:Grid>
        </Content>
      </UI:CallBack>
      <UI:CallBack ID="PagerCallBack" runat="server"><Content><UI:Pager ID="cbpager" runat="server" RunningMode="Callback" CallBackIDs="CB_cbGrdBalanceDetailList" /></Content></UI:CallBack>
    </Content>
  </UI:Dialog>
  <script type="text/javascript">
    // 按会员查询: the dialog's hidden user-name box takes the member clicked, the list is called back
    // with "ShowWindow", and once it is there its paging values go to the dialog's pager.
    function ShowUserBalanceDetails(userName) {
      document.querySelector("input[id$='txtUserName']").value = userName;
      window['dialogMessage'].show();
      window['CB_cbGrdBalanceDetailList'].Events['CallbackComplete'] = function () {
        var names = ['PageIndex', 'PageSize', 'TotalRecords'];
        for (var i = 0; i < names.length; i++) {
          document.querySelector("input[id$='cbpager_" + names[i] + "']").value = document.querySelector("input[id$='cbGrdBalanceDetailList_" + names[i] + "']").value;
        }
        window['PagerCallBack'].callback();
      };
      window['CB_cbGrdBalanceDetailList'].callback("ShowWindow");
    }
  </script>
</div>
