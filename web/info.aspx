<%@ Page Language="C#" Inherits="info" %>
<%@ Register TagPrefix="uc" TagName="top" Src="/inc/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="foot" Src="/inc/foot.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title><%= title %> - <%= sWebCity %><%= sSort1Name %><%= sSort2Name %> - <%= sWebName %></title>
<meta name="keywords" content="<%= sKeywords %>" />
<meta name="description" content="<%= sDescription %>" />
<script type="text/javascript">function checktel(n) { window.open("http://www.baidu.com/s?wd=" + n); }</script>
</head>
<body>
<uc:top ID="top" runat="server" />
<div class="infolink"><%= infolink %>
<div class="info">
<h1><%= title %></h1>
<div class="infodate">发布日期：<%= date %> <a href="/delinfo/index.aspx?id=<%= id %>">删除</a> <a href="/?<%= id %>">支持置顶</a></div>
<div class="infocontact"><strong>价&nbsp;&nbsp;格：</strong><%= price %><br /><strong>联系人：</strong><%= name %><br /><%= tel %><%= phone %><%= qq %></div>
<div class="infocontent"><%= content %><%= pic %></div>
</div>
<div class="ad"><%= sAd %></div>
<h3>评论</h3>
<div class="review"><%= reviewStr %></div>
<form method="post" action="/action/index.aspx?s=postReview">
<input type="hidden" name="id" value="<%= id %>" />
<p><textarea name="content" rows="5" cols="60"><%= reviewContent %></textarea></p>
<p>验证码：<input type="text" name="validate" size="6" /> <img src="/inc/validate.aspx?<%= sRandom %>" alt="验证码" /> <input type="submit" value="发表评论" /></p>
</form>
<h3>相关信息 <a href="<%= aboutLink %>">更多</a></h3>
<ul class="aboutmess"><%= aboutMess %></ul>
<ul class="qlink"><%= sQlink %></ul>
<uc:foot ID="foot" runat="server" />
</body>
</html>
