<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Kindeditor" Namespace="kindeditor.Net" Assembly="kindeditor.Net" %>
<div class="sitecontent">
  <h2>网店基本设置</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <UI:TabStrip ID="tabs" runat="server">
    <Tabs>
      <UI:TabStripTab runat="server" Title="站点设置">
        <table>
          <tr><td>网店名称：</td><td><asp:TextBox ID="txtSiteName" runat="server" /></td></tr>
          <tr><td>网店域名：</td><td><asp:TextBox ID="txtDomainName" runat="server" /></td></tr>
          <tr><td>网店标志：</td><td><asp:FileUpload ID="fileUpload" runat="server" /></td></tr>
          <tr ID="tblrLogo" runat="server"><td></td><td><Lanvoza:Common_Image ID="imgLogo" runat="server" /> <asp:Button ID="btnDeleteLogo" runat="server" Text="删除标志" /></td></tr>
          <tr><td>网店简介：</td><td><asp:TextBox ID="txtSiteDescription" runat="server" TextMode="MultiLine" /></td></tr>
          <tr><td>显示在线用户：</td><td><UI:YesNoRadioButtonList ID="ynrblEnableWhoIsOnline" runat="server" /></td></tr>
          <tr><td>检查新版本：</td><td><UI:YesNoRadioButtonList ID="ynrblEnableVersionCheck" runat="server" /></td></tr>
          <tr><td>默认模板：</td><td><Lanvoza:ThemeDropDownList ID="dropDefaultTheme" runat="server" /></td></tr>
          <tr><td>默认货币：</td><td><Lanvoza:CurrencyDropDownList ID="dropDefaultCurrency" runat="server" /></td></tr>
          <tr><td>META 描述：</td><td><asp:TextBox ID="txtSearchMetaDescription" runat="server" /></td></tr>
          <tr><td>META 关键字：</td><td><asp:TextBox ID="txtSearchMetaKeywords" runat="server" /></td></tr>
          <tr><td>版权信息：</td><td><asp:TextBox ID="txtCopyright" runat="server" /> <asp:Literal ID="litCopyright" runat="server" /></td></tr>
          <tr><td>在线客服：</td><td><Kindeditor:KindeditorControl ID="fkOnlineService" runat="server" /></td></tr>
          <tr><td>页脚：</td><td><Kindeditor:KindeditorControl ID="fkFooter" runat="server" /></td></tr>
          <tr><td>每页显示：</td><td><Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" /></td></tr>
          <tr><td>静态地址：</td><td><UI:YesNoRadioButtonList ID="radlEnableHtmRewrite" runat="server" /></td></tr>
          <tr><td>显示团购：</td><td><UI:YesNoRadioButtonList ID="radlIsShowGroupBuy" runat="server" /></td></tr>
          <tr><td>显示限时抢购：</td><td><UI:YesNoRadioButtonList ID="radlIsShowCountDown" runat="server" /></td></tr>
          <tr><td>显示在线礼品：</td><td><UI:YesNoRadioButtonList ID="radlIsShowOnlineGift" runat="server" /></td></tr>
        </table>
        <p><asp:Button ID="btnChangeSiteSet" runat="server" Text="保存站点设置" /></p>
      </UI:TabStripTab>
      <UI:TabStripTab runat="server" Title="客户设置">
        <p>允许登录：<Lanvoza:AllowLoginRadioButtonList ID="ynrblAllowLogin" runat="server" /></p>
        <p>允许新用户注册：<UI:YesNoRadioButtonList ID="ynrblAllowNewUserRegistration" runat="server" /></p>
        <p>最低提现金额：<asp:TextBox ID="txtMinDrawMoney" runat="server" /></p>
        <p>服务条款：<Kindeditor:KindeditorControl ID="fkTermsOfService" runat="server" /></p>
        <p>收货地址数量：<asp:TextBox ID="txtShippingAddressQuantity" runat="server" /></p>
        <p>会员支付方式数量：<asp:TextBox ID="txtMemberPaymentModeQuantity" runat="server" /></p>
        <p><asp:Button ID="btnChangeRegistrationSettings" runat="server" Text="保存客户设置" /></p>
      </UI:TabStripTab>
      <UI:TabStripTab runat="server" Title="商品设置">
        <p>价格小数位：<Lanvoza:BitNumbersDropDownList ID="dropBitNumber" runat="server" /></p>
        <p>缩略图尺寸：宽 <asp:TextBox ID="txtProductThumbnailPictureWidth" runat="server" /> 高 <asp:TextBox ID="txtProductThumbnailPictureHeight" runat="server" /></p>
        <p>积分比例：<asp:TextBox ID="txtProductPointSet" runat="server" /></p>
        <p>价格名称：<asp:TextBox ID="txtNamePrice" runat="server" /></p>
        <p>默认图片：<asp:FileUpload ID="productFileUpload" runat="server" /> <UI:ResizeableImage ID="imgDdefaultImage" runat="server" /> <asp:ImageButton ID="btnDelete" runat="server" AlternateText="删除" /></p>
        <p>水印类型：<asp:RadioButtonList ID="warterPrintType" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="NotPrint" Text="不加水印" /><asp:ListItem Value="Text" Text="文字水印" /><asp:ListItem Value="Picture" Text="图片水印" /><asp:ListItem Value="TextImage" Text="文字和图片" /><asp:ListItem Value="FreeImage" Text="自由图片" /></asp:RadioButtonList></p>
        <p>水印图片：<asp:FileUpload ID="warterPicture" runat="server" /> <UI:ResizeableImage ID="imgWarterPicture" runat="server" /></p>
        <p>图片位置：<asp:RadioButtonList ID="warterPicturePosition" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="Upper" Text="上" /><asp:ListItem Value="Middle" Text="中" /><asp:ListItem Value="Lower" Text="下" /><asp:ListItem Value="Upper_Left" Text="左上" /><asp:ListItem Value="Upper_Center" Text="中上" /><asp:ListItem Value="Upper_Right" Text="右上" /><asp:ListItem Value="Middle_Left" Text="左中" /><asp:ListItem Value="Middle_Center" Text="正中" /><asp:ListItem Value="Middle_Right" Text="右中" /><asp:ListItem Value="Lower_Left" Text="左下" /><asp:ListItem Value="Lower_Center" Text="中下" /><asp:ListItem Value="Lower_Right" Text="右下" /></asp:RadioButtonList></p>
        <p>图片透明度：<asp:TextBox ID="warterPictureTransparency" runat="server" /></p>
        <p>水印文字：<asp:TextBox ID="warterText" runat="server" /> 字体：<asp:DropDownList ID="warterTextFontFamily" runat="server" /></p>
        <p>文字位置：<asp:RadioButtonList ID="warterTextPosition" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="Upper" Text="上" /><asp:ListItem Value="Middle" Text="中" /><asp:ListItem Value="Lower" Text="下" /><asp:ListItem Value="Upper_Left" Text="左上" /><asp:ListItem Value="Upper_Center" Text="中上" /><asp:ListItem Value="Upper_Right" Text="右上" /><asp:ListItem Value="Middle_Left" Text="左中" /><asp:ListItem Value="Middle_Center" Text="正中" /><asp:ListItem Value="Middle_Right" Text="右中" /><asp:ListItem Value="Lower_Left" Text="左下" /><asp:ListItem Value="Lower_Center" Text="中下" /><asp:ListItem Value="Lower_Right" Text="右下" /></asp:RadioButtonList></p>
        <p>文字大小：<asp:TextBox ID="warterTextSize" runat="server" /> 颜色：<asp:TextBox ID="waterTextColor" runat="server" /></p>
        <p>重建图片：<Lanvoza:RebuildProductPictureCheckBoxList ID="chkProductMonth" runat="server" /> <Lanvoza:RebuildGiftPictureCheckBoxList ID="chkGiftMonth" runat="server" /></p>
        <p><asp:Button ID="btnChangeProductSettings" runat="server" Text="保存商品设置" /> <asp:Button ID="btnRebuild" runat="server" Text="重建缩略图" /> <asp:Button ID="btnRebuildWarter" runat="server" Text="重建水印" /></p>
      </UI:TabStripTab>
      <UI:TabStripTab runat="server" Title="订单设置">
        <p>订单显示天数：<asp:TextBox ID="txtShowDays" runat="server" /></p>
        <p>自动确认收货天数：<asp:TextBox ID="txtAutoConfirmDays" runat="server" /></p>
        <p><asp:Button ID="btnSet" runat="server" Text="保存订单设置" /></p>
      </UI:TabStripTab>
    </Tabs>
  </UI:TabStrip>
  <h3>助手密钥</h3>
  <p>Key：<asp:Literal ID="litKey" runat="server" /> IV：<asp:Literal ID="litIv" runat="server" /> <asp:Button ID="btnReGenerate" runat="server" Text="重新生成" /></p>
</div>
