<%@ Page Language="C#" Inherits="about_index" %>
<%@ Register TagPrefix="uc" TagName="top" Src="/inc/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="foot" Src="/inc/foot.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>关于我们 - <%= sWebName %></title></head>
<body>
<uc:top ID="top" runat="server" />
<div class="left"><%= sAboutLeft %></div>
<div class="right">
<h2>关于<%= sWebName %></h2>
<div class="about"><%= sWebAbout %></div>
<ul class="contact">
<li>电话：<%= sWebTel %></li>
<li>QQ：<%= sWebQq %></li>
<li>地址：<%= sWebAddress %></li>
<li>邮箱：<%= sWebEmail %></li>
</ul>
<ul class="link1"><%= sLink1 %></ul>
</div>
<uc:foot ID="foot" runat="server" />
</body>
</html>
