<%@ Page Language="C#" Inherits="search_index" %>
<%@ Register TagPrefix="uc" TagName="top" Src="/inc/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="foot" Src="/inc/foot.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title><%= w %> 搜索结果 - <%= sWebName %></title></head>
<body>
<uc:top ID="top" runat="server" />
<form action="/search/index.aspx" method="get">
<input type="text" name="w" value="<%= w %>" />
<select name="s"><option value="1">信息</option><option value="2"<%= s == "2" ? " selected=\"selected\"" : "" %>>商家</option></select>
<input type="submit" value="搜索" />
</form>
<ul class="sortlist" id="sortlist" runat="server"></ul>
<p class="mcount">找到相关结果 <span><%= mcount %></span> 条</p>
<div class="pagelist" id="pagelist1" runat="server"></div>
<div class="sList" id="sList" runat="server"></div>
<div class="pagelist" id="pagelist" runat="server"></div>
<h3>相关搜索</h3>
<ul class="keyswordlist" id="keyswordlist" runat="server"></ul>
<div class="ad"><%= sAd %></div>
<uc:foot ID="foot" runat="server" />
</body>
</html>
