<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Tags" Namespace="Lanvoza.Web.Tags" Assembly="Lanvoza.Web.Tags" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="shippingaddresses">
  <h1>收货地址</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:Common_Consignee_ConsigneeList runat="server" SkinName="User/Skin-Common_Consignee_ConsigneeList.ascx" />
  <p>收货人：<Lanvoza:Common_Consignee_Name runat="server" /></p>
  <p>所在地区：<Lanvoza:Common_Consignee_Zone runat="server" /></p>
  <p>详细地址：<Lanvoza:Common_Consignee_Street runat="server" /></p>
  <p>邮政编码：<Lanvoza:Common_Consignee_Postalcode runat="server" /></p>
  <p>电子邮件：<Lanvoza:Common_Consignee_Email runat="server" /></p>
  <p>电话号码：<Lanvoza:Common_Consignee_Tel runat="server" /></p>
  <p>手机号码：<Lanvoza:Common_Consignee_Handset runat="server" /></p>
  <p><Tags:Common_Consignee_SaveButton runat="server" /> <Lanvoza:Common_Consignee_ClearButton runat="server" /></p>
</div>
