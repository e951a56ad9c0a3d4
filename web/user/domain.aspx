<%@ Page Language="C#" Inherits="user_domain" %>
<%@ Register TagPrefix="uc" TagName="top" Src="/user/inc/userManageTop.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="/user/inc/userManageLeft.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>域名绑定 - <%= sWebName %></title></head>
<body>
<uc:top ID="userManageTop" runat="server" />
<uc:left ID="userManageLeft" runat="server" selectValue="8" />
<h3>域名绑定</h3>
<p>默认域名：<a href="http://<%= defaultDomain %>" target="_blank"><%= defaultDomain %></a> <a href="http://<%= defaultDomain1 %>" target="_blank"><%= defaultDomain1 %></a></p>
<table class="domainTable">
<tr><th>绑定的域名</th><th>到期时间</th></tr>
<%= domainTableStr %>
</table>
</body>
</html>
