<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>订单已提交</title></head>
<body>
<p>订单 <%= HttpUtility.HtmlEncode(Request.QueryString["orderId"]) %> 已提交。<a href="user/UserOrders.aspx">查看我的订单</a></p>
</body>
</html>
