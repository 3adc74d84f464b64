<%@ Page Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<Lanvoza:Regions runat="server" SkinName="Admin/Skin-Regions.ascx" />
</form>
</body>
</html>
