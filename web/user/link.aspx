<%@ Page Language="C#" Inherits="user_link" %>
<%@ Register TagPrefix="uc" TagName="top" Src="/user/inc/userManageTop.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="/user/inc/userManageLeft.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>友情链接 - <%= sWebName %></title></head>
<body>
<uc:top ID="userManageTop" runat="server" />
<uc:left ID="userManageLeft" runat="server" selectValue="7" />
<h3>友情链接</h3>
<table class="linkTable">
<tr><th>名称</th><th>网址</th><th>排序</th><th>操作</th></tr>
<%= linkTableStr %>
</table>
<form method="post" action="action.aspx?s=addLink">
<p>名称：<input type="text" name="linkName" /> 网址：<input type="text" name="linkUrl" value="http://" /> <input type="submit" value="添加链接" /></p>
</form>
</body>
</html>
