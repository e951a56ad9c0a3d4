<%@ Page Language="C#" Inherits="postok" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>发布成功 - <%= sWebName %></title></head>
<body>
<h3>信息发布成功！</h3>
<p>查看信息：<a href="/<%= messid %>.html">http://<%= sWebDomain %>/<%= messid %>.html</a></p>
<p>把下面的链接发给好友，有 <strong><%= sTTopCount %></strong> 位好友点击支持，您的信息就会免费置顶一周：</p>
<p><input type="text" size="50" value="http://<%= sWebDomain %>/?<%= messid %>" readonly="readonly" /> <a href="/?<%= messid %>">支持置顶</a></p>
<p><a href="/">返回首页</a> <a href="/postsort.aspx">继续发布</a></p>
</body>
</html>
