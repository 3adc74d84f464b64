<%@ Page Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Components" Assembly="Lanvoza.Web.Components" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<Lanvoza:OrderStatusDetails runat="server" SkinName="Skin-OrderStatusDetails.ascx" />
</form>
</body>
</html>
