<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="balancedrawrequeststatistics">
  <h2>提现统计</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>
    申请时间：<Lanvoza:WebCalendar ID="calendarStart" runat="server" /> 至 <Lanvoza:WebCalendar ID="calendarEnd" runat="server" />
    <asp:Button ID="btnQueryBalanceDrawRequest" runat="server" Text="查询" /> <asp:Button ID="btnCreateReport" runat="server" Text="生成报表" />
  </p>
  <Lanvoza:CustomGridView ID="grdBalanceDrawRequest" runat="server" AutoGenerateColumns="false" DataKeyNames="JournalNumber" EmptyDataText="没有提现记录">
    <Columns>
      <asp:BoundField HeaderText="流水号" DataField="JournalNumber" />
      <asp:TemplateField HeaderText="申请人"><ItemTemplate><a href="javascript:void(0);" onclick="ShowUserBalanceDrawRequests(this.textContent);"><%# HttpUtility.HtmlEncode(Eval("UserName", "{0}")) %></a></ItemTemplate></asp:TemplateField>
      <asp:BoundField HeaderText="金额" DataField="Amount" DataFormatString="{0:F2}" />
      <asp:BoundField HeaderText="申请时间" DataField="RequestTime" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
      <asp:TemplateField HeaderText="状态"><ItemTemplate><%# HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_Text" + Eval("RequestStatus")) %></ItemTemplate></asp:TemplateField>
    </Columns>
  </Lanvoza:CustomGridView>
  <UI:Pager ID="pager" runat="server" />
  <UI:Dialog ID="dialogMessage" runat="server" Title="按会员查询">
    <Content>
      会员名：<input type="text" id="txtUserName" runat="server" />
      <UI:CallBack ID="CB_cbGrdBalanceDrawRequestList" runat="server">
        <Content>
          <UI:Grid ID="cbGrdBalanceDrawRequestList" runat="server" AutoGenerateColumns="false">
            <Columns>
              <asp:BoundField HeaderText="申请人" DataField="UserName" />
              <asp:BoundField HeaderText="金额" DataField="Amount" DataFormatString="{0:F2}" />
              <asp:BoundField HeaderText="申请时间" DataField="RequestTime" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
            </Columns>
          </UI:Grid>
        </Content>
      </UI:CallBack>
      <UI:CallBack ID="PagerCallBack" runat="server"><Content><UI:Pager ID="cbpager" runat="server" RunningMode="Callback" CallBackIDs="CB_cbGrdBalanceDrawRequestList" /></Content></UI:CallBack>
    </Content>
  </UI:Dialog>
  <script type="text/javascript">
    // 按会员查询: the dialog's hidden user-name box takes the member clicked, the list is called back
    // with "ShowWindow", and once it is there its paging values go to the dialog's pager.
    function ShowUserBalanceDrawRequests(userName) {
      document.querySelector("input[id$='txtUserName']").value = userName;
      window['dialogMessage'].show();
      window['CB_cbGrdBalanceDrawRequestList'].Events['CallbackComplete'] = function () {
        var names = ['PageIndex', 'PageSize', 'TotalRecords'];
        for (var i = 0; i < names.length; i++) {
          document.querySelector("input[id$='cbpager_" + names[i] + "']").value = document.querySelector("input[id$='cbGrdBalanceDrawRequestList_" + names[i] + "']").value;
        }
        window['PagerCallBack'].callback();
      };
      window['CB_cbGrdBalanceDrawRequestList'].callback("ShowWindow");
    }
  </script>
</div>
