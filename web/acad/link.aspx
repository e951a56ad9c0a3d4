<%@ Page Language="C#" Inherits="acad_link" %>
<%@ Register TagPrefix="uc" TagName="adminTop" Src="/acad/inc/adminTop.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>导航链接</title></head>
<body>
<uc:adminTop ID="AdminTop1" runat="server" />
<h3>导航链接</h3>
<table border="1" cellpadding="4">
<tr><th>名称</th><th>地址</th><th>排序</th><th>操作</th></tr>
<%= linkTableStr %>
</table>
<form method="post" action="action.aspx?s=addLink">
<p>名称：<input type="text" name="linkName" /> 地址：<input type="text" name="linkUrl" value="http://" size="40" /> <input type="submit" value="添加" /></p>
</form>
<%= sJs %>
</body>
</html>
