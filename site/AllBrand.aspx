<%@ Page Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<h1>全部品牌</h1>
<Lanvoza:Common_Brand runat="server">
  <SkinTemplate>
    <asp:DataList ID="dlstBrandList" runat="server">
      <ItemTemplate><a href="Brand.aspx?brandId=<%# Eval("BrandId") %>"><%# Eval("BrandName") %></a></ItemTemplate>
    </asp:DataList>
  </SkinTemplate>
</Lanvoza:Common_Brand>
</form>
</body>
</html>
