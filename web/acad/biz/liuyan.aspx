<%@ Page Language="C#" Inherits="acad_biz_liuyan" %>
<%@ Register TagPrefix="uc" TagName="adminTop" Src="/acad/inc/adminTop.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>商家留言</title></head>
<body>
<uc:adminTop ID="AdminTop1" runat="server" />
<h3>商家留言</h3>
<form method="get" action="liuyan.aspx">
关键字：<input type="text" name="k" value="<%= k %>" /> 每页<input type="text" name="c" value="<%= c %>" size="3" />条
<input type="submit" value="查询" />
</form>
<form method="post" action="action.aspx?s=delUserMess">
<table>
<tr><th>ID</th><th>商家</th><th>留言</th><th>时间/IP</th></tr>
<%= sList %>
</table>
<p><input type="submit" value="删除所选" /></p>
</form>
<form method="get" action="action.aspx">
<input type="hidden" name="s" value="delTodayUserMess" />
删除与留言ID <input type="text" name="id" size="6" /> 同一IP当天的所有留言 <input type="submit" value="删除" />
</form>
<p>共<%= iRecordCount %>条 第<%= iPageIndex %>/<%= iPageCount %>页
<a href="liuyan.aspx?p=1&k=<%= k %>&c=<%= c %>">首页</a>
<a href="liuyan.aspx?p=<%= iTp %>&k=<%= k %>&c=<%= c %>">上一页</a>
<a href="liuyan.aspx?p=<%= iNp %>&k=<%= k %>&c=<%= c %>">下一页</a>
<a href="liuyan.aspx?p=<%= iPageCount %>&k=<%= k %>&c=<%= c %>">尾页</a></p>
</body>
</html>
