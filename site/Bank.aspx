<%@ Page Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<Lanvoza:Bank runat="server" />
</form>
</body>
</html>
