<%@ Page Language="C#" Inherits="Sitemap" %>
<%@ Register TagPrefix="uc" TagName="top" Src="/inc/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="foot" Src="/inc/foot.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>网站地图 - <%= sWebName %></title></head>
<body>
<uc:top ID="top" runat="server" />
<div class="left"><%= sAboutLeft %></div>
<div class="right">
<h2><%= sWebCity %><%= sWebName %>网站地图</h2>
<div class="sitemap" id="sitemap" runat="server"></div>
</div>
<uc:foot ID="foot" runat="server" />
</body>
</html>
