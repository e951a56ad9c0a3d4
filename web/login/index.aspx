<%@ Page Language="C#" Inherits="login_index" %>
<%@ Register TagPrefix="uc" TagName="top" Src="/inc/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="foot" Src="/inc/foot.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>会员登录 - <%= sWebName %></title></head>
<body>
<uc:top ID="top" runat="server" />
<form method="post" action="index.aspx<%= formProperty %>">
<h3>会员登录</h3>
<p>用户名：<input type="text" name="userName" value="<%= username %>" /></p>
<p>密　码：<input type="password" name="passWord" /></p>
<p><input type="submit" value="登录" /> <span class="prompt"><%= prompt %></span></p>
<p><a href="/register/">注册新会员</a></p>
</form>
<uc:foot ID="foot" runat="server" />
</body>
</html>
