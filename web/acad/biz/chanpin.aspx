<%@ Page Language="C#" Inherits="acad_biz_chanpin" %>
<%@ Register TagPrefix="uc" TagName="adminTop" Src="/acad/inc/adminTop.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>商家产品</title></head>
<body>
<uc:adminTop ID="AdminTop1" runat="server" />
<h3>商家产品</h3>
<form method="get" action="chanpin.aspx">
关键字：<input type="text" name="k" value="<%= k %>" />
<select name="a"><option value="0">ID倒序</option><option value="1">未审核在前</option></select>
<input type="submit" value="查询" />
</form>
<form method="post" action="action.aspx?s=delMess">
<table>
<tr><th>ID</th><th>状态</th><th>商家</th><th>属性 - 标题</th><th>时间</th><th>IP</th><th>操作</th></tr>
<%= sList %>
</table>
<p><select name="a"><option value="1">审核</option><option value="0">删除</option></select> <input type="submit" value="提交" /></p>
</form>
<p>共<%= iRecordCount %>个 第<%= iPageIndex %>/<%= iPageCount %>页
<a href="chanpin.aspx?p=1&a=<%= a %>&k=<%= k %>">首页</a>
<a href="chanpin.aspx?p=<%= iTp %>&a=<%= a %>&k=<%= k %>">上一页</a>
<a href="chanpin.aspx?p=<%= iNp %>&a=<%= a %>&k=<%= k %>">下一页</a>
<a href="chanpin.aspx?p=<%= iPageCount %>&a=<%= a %>&k=<%= k %>">尾页</a></p>
</body>
</html>
