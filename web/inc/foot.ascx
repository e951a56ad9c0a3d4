<%@ Control Language="C#" Inherits="inc_foot" %>
<div class="foot">
<p><a href="/about/index.aspx">关于我们</a> | <a href="/about/sitemap.aspx">网站地图</a> | 电话：<%= sWebTel %> | QQ：<%= sWebQq %></p>
<p>&copy; <a href="http://<%= sWebDomain %>/"><%= sWebName %></a> <%= sWebIpc %> <%= sWebStat %></p>
</div>
