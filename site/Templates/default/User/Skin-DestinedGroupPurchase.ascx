<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="destinedgrouppurchase">
  <h1>参加团购</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <p><Lanvoza:Common_ProductThumbnail ID="imgProducts" runat="server" /></p>
  <Lanvoza:ProductBaseInfo ID="productInfos" runat="server">
    <SkinTemplate>
      <p>商品：<asp:Literal ID="litProductName" runat="server" /> <asp:Literal ID="litPrice" runat="server" /><Lanvoza:FormatedMoneyLabel ID="lblSalePrice" runat="server" /></p>
      <p>积分：<asp:Literal ID="litPoints" runat="server" /> 库存：<asp:Literal ID="litStocks" runat="server" /> 浏览：<asp:Literal ID="litViewCounts" runat="server" /></p>
      <p>剩余时间：<Lanvoza:CountRemainTime ID="leftTime" runat="server" /><asp:HiddenField ID="serverTimes" runat="server" /></p>
    </SkinTemplate>
  </Lanvoza:ProductBaseInfo>
  <p>团购价：<Lanvoza:FormatedMoneyLabel ID="lblGroupPrice" runat="server" /></p>
  <p>可用余额：<Lanvoza:FormatedMoneyLabel ID="lblBanlance" runat="server" /></p>
  <p>购买数量：<asp:TextBox ID="txtQuantity" runat="server" /> 限购：<asp:Literal ID="litQuantityLimit" runat="server" /></p>
  <p>定金：<Lanvoza:FormatedMoneyLabel ID="lblPrice" runat="server" /></p>
  <p>交易密码：<Hi:DefaultButtonTextBox ID="txtPassWord" runat="server" TextMode="Password" Button="btnDestined" /><asp:Literal ID="litPassWord" runat="server" /></p>
  <p>备注：<Hi:DefaultButtonTextBox ID="txtRemark" runat="server" Button="btnDestined" /></p>
  <p><asp:Button ID="btnDestined" runat="server" Text="参团" /></p>
</div>
