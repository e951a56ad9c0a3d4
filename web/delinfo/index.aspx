<%@ Page Language="C#" Inherits="delinfo_index" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>删除信息 - <%= sWebName %></title></head>
<body>
<h3>删除信息</h3>
<div class="delinfo">
<p><strong>标题：</strong><%= title %></p>
<p><strong>内容：</strong><%= content %></p>
<p><strong>联系方式：</strong><%= tel %> <%= phone %> <%= qq %></p>
</div>
<form method="post" action="index.aspx?id=<%= id %>">
<p>管理密码：<input type="password" name="pass" /> <input type="submit" value="删除" /> <span class="ps" style="color:red"><%= sDelInfoPs %></span></p>
</form>
<p><a href="/">返回首页</a></p>
</body>
</html>
