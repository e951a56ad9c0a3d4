<%@ Page Language="C#" Inherits="user_vipcode" %>
<%@ Register TagPrefix="uc" TagName="top" Src="/user/inc/userManageTop.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="/user/inc/userManageLeft.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>VIP信息 - <%= sWebName %></title></head>
<body>
<uc:top ID="userManageTop" runat="server" />
<uc:left ID="userManageLeft" runat="server" selectValue="9" />
<h3>VIP信息</h3>
<table class="vipTable">
<tr><td>公司名称：</td><td class="name"><%= name %></td></tr>
<tr><td>用户名：</td><td class="username"><%= username %></td></tr>
<tr><td>网址：</td><td><a href="http://www.<%= username %>.<%= sWebDomain %>" target="_blank">www.<%= username %>.<%= sWebDomain %></a></td></tr>
<tr><td>VIP开始时间：</td><td class="vipdate1"><%= vipdate1 %></td></tr>
<tr><td>VIP结束时间：</td><td class="vipdate2"><%= vipdate2 %></td></tr>
</table>
</body>
</html>
