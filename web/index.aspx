<%@ Page Language="C#" Inherits="index" %>
<%@ Register TagPrefix="uc" TagName="top" Src="/inc/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="foot" Src="/inc/foot.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title><%= sWebTitle %></title>
<meta name="keywords" content="<%= sWebKeywords %>" />
<meta name="description" content="<%= sWebDescription %>" />
<script type="text/javascript">function checktel(n) { window.open("http://www.baidu.com/s?wd=" + n); }</script>
</head>
<body>
<uc:top ID="top" runat="server" />
<div class="ad"><%= sAd %></div>
<div class="sitesay"><%= sWebCity %> <%= sWebSitesay %></div>
<h3>最新点评</h3>
<div id="iblist" class="iblist" runat="server"></div>
<h3>商家分类</h3>
<ul class="ibizsortlist"><%= sBizSortLi %></ul>
<h3>推荐商家</h3>
<table class="ibiz"><tr><%= sBizDiv %></tr></table>
<div class="ad"><%= sAd1 %></div>
<h3>最新信息 <a href="/postsort.aspx">发布信息</a></h3>
<div id="messlist" class="messlist" runat="server"></div>
<table class="pagelist"><tr><td id="pagelist" runat="server"></td></tr></table>
<div class="ad"><%= sAd9 %></div>
<h3>友情链接</h3>
<ul id="link" class="link" runat="server"></ul>
<uc:foot ID="foot" runat="server" />
<script type="text/javascript"><%= sJS %></script>
</body>
</html>
