<%@ Page Language="C#" Inherits="acad_index" %>
<%@ Register TagPrefix="uc" TagName="adminTop" Src="/acad/inc/adminTop.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>后台首页</title></head>
<body>
<uc:adminTop ID="AdminTop1" runat="server" />
<h3>服务器信息</h3>
<table border="1" cellpadding="4">
<tr><td>服务器名</td><td><%= sServerName %></td></tr>
<tr><td>服务器IP</td><td><%= sIp %></td></tr>
<tr><td>端口</td><td><%= sPort %></td></tr>
<tr><td>服务器软件</td><td><%= sIis %></td></tr>
</table>
<h3>网站统计</h3>
<table border="1" cellpadding="4">
<tr><td>信息总数</td><td id="messCount"><%= sMessCount %></td><td>今日信息</td><td id="messToday"><%= sMessToday %></td><td>待审核信息</td><td id="messPower"><%= sMessPower %></td></tr>
<tr><td>商家总数</td><td id="companyCount"><%= sCompanyCount %></td><td>今日注册商家</td><td id="companyToday"><%= sCompanyToday %></td><td>待审核商家</td><td id="companyPower"><%= sCompanyPower %></td></tr>
</table>
</body>
</html>
