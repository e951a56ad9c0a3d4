<%@ Page Language="C#" Inherits="acad_login" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>管理员登录</title></head>
<body>
<form method="post" action="login.aspx">
<h3>管理员登录</h3>
<p>用户名：<input type="text" name="us" /></p>
<p>密　码：<input type="password" name="ps" /></p>
<p><input type="submit" value="登录" /> <span style="color:red"><%= sPs %></span></p>
</form>
</body>
</html>
