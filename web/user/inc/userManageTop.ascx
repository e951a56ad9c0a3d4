<%@ Control Language="C#" Inherits="inc_userManageTop" %>
<div class="userTop">欢迎您，<%= userName %>（<%= userState %>） 您的网站：<%= sCompanyUrl %> <a href="/user/action.aspx?s=quit">退出</a></div>
