<%@ Page Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<Lanvoza:ProductTypes runat="server" SkinName="Admin/Skin-ProductTypes.ascx" />
</form>
</body>
</html>
