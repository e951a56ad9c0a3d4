<%@ Page Language="C#" Inherits="acad_biz_review" %>
<%@ Register TagPrefix="uc" TagName="adminTop" Src="/acad/inc/adminTop.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>商家评价</title></head>
<body>
<uc:adminTop ID="AdminTop1" runat="server" />
<h3>商家评价与举报</h3>
<form method="get" action="review.aspx">
<input type="hidden" name="id" value="<%= sUid %>" />
关键字：<input type="text" name="k" value="<%= k %>" />
<select name="s"><option value="">全部</option><option value="0">未审核</option><option value="1">已审核</option></select>
<input type="submit" value="查询" />
</form>
<form method="post" action="action.aspx?s=delBizComments">
<table>
<tr><th>ID</th><th>状态</th><th>商家</th><th>内容</th><th>时间/IP</th></tr>
<%= sList %>
</table>
<p><select name="a"><option value="0">审核</option><option value="1">删除</option></select> <input type="submit" value="提交" /></p>
</form>
<p>共<%= iRecordCount %>条 第<%= iPageIndex %>/<%= iPageCount %>页
<a href="review.aspx?p=1&<%= sPageStr %>">首页</a>
<a href="review.aspx?p=<%= iTp %>&<%= sPageStr %>">上一页</a>
<a href="review.aspx?p=<%= iNp %>&<%= sPageStr %>">下一页</a>
<a href="review.aspx?p=<%= iPageCount %>&<%= sPageStr %>">尾页</a></p>
</body>
</html>
