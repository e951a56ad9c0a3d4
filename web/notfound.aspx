<%@ Page Language="C#" %>
<html><head><title>信息不存在</title></head>
<body><p>您访问的信息不存在或已被删除。<a href="/">返回首页</a></p></body></html>
