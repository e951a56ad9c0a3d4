<%@ Page Language="C#" Inherits="biz_show_index" %>
<%@ Register TagPrefix="uc" TagName="top" Src="/inc/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="foot" Src="/inc/foot.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title><%= title %> - <%= sWebName %></title>
<meta name="keywords" content="<%= keysWord %>" /></head>
<body>
<uc:top ID="top" runat="server" />
<div class="infoLink"><%= sInfoLink %>
<h2 class="bizTitle"><%= title %></h2>
<div class="pic"><%= pic %></div>
<ul class="bizMess">
<li>电话：<%= phone %></li>
<li>手机：<%= tel %></li>
<li>QQ：<%= qq %></li>
<li>营业时间：<%= businesshours %></li>
<li>地址：<%= address %></li>
<li>网站：<a href="<%= sUrl %>" target="_blank"><%= sUrl %></a></li>
<li>评论：<span class="reviewcount"><%= reviewcount %></span> 举报：<span class="killcount"><%= reviewcount1 %></span></li>
</ul>
<div class="about"><%= about %></div>
<div class="ad"><%= sAd %></div>
<h3>评论与举报</h3>
<div class="review" id="review1" runat="server"></div>
<form method="post" action="/biz/show-actionReview.aspx">
<input type="hidden" name="id" value="<%= id %>" />
<p><label><input type="radio" name="reviewSort" value="1" checked="checked" />评论</label> <label><input type="radio" name="reviewSort" value="2" />举报</label></p>
<p><textarea name="reviewContent" rows="5" cols="60"><%= reviewContent %></textarea></p>
<p>验证码：<input type="text" name="validate" size="6" /> <img src="/inc/validate.aspx?<%= sRandom %>" alt="验证码" /></p>
<p><input type="submit" value="提交" /></p>
</form>
<h3>同类商家</h3>
<ul class="aboutBiz"><%= aboutBiz %></ul>
<uc:foot ID="foot" runat="server" />
</body>
</html>
