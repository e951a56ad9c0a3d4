<%@ Page Language="C#" Inherits="register_index" %>
<%@ Register TagPrefix="uc" TagName="top" Src="/inc/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="foot" Src="/inc/foot.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>会员注册 - <%= sWebName %></title></head>
<body>
<uc:top ID="top" runat="server" />
<form method="post" action="index.aspx">
<h3>会员注册</h3>
<p>用户名：<input type="text" name="userName" value="<%= username %>" /></p>
<p>密　码：<input type="password" name="passWord" /> 6－16位</p>
<p>确认密码：<input type="password" name="passWord1" /></p>
<p><input type="submit" value="注册" /> <span class="prompt"><%= prompt %></span></p>
<p><a href="/login/">已有帐号，登录</a></p>
</form>
<uc:foot ID="foot" runat="server" />
</body>
</html>
