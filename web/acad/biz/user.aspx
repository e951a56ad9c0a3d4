<%@ Page Language="C#" Inherits="acad_biz_user" %>
<%@ Register TagPrefix="uc" TagName="adminTop" Src="/acad/inc/adminTop.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>商家管理</title></head>
<body>
<uc:adminTop ID="AdminTop1" runat="server" />
<h3>商家管理</h3>
<form method="get" action="user.aspx">
关键字：<input type="text" name="k" value="<%= k %>" />
<select name="w"><option value="">全部</option><option value="1">已审核</option><option value="2">未审核</option><option value="3">未审核(已填资料)</option><option value="4">VIP</option></select>
<select name="a"><option value="">ID倒序</option><option value="0">ID顺序</option><option value="1">评论多</option><option value="2">评论少</option><option value="3">到期晚</option><option value="4">到期早</option><option value="5">举报多</option><option value="6">举报少</option><option value="7">编号大</option><option value="8">编号小</option></select>
<input type="submit" value="查询" />
</form>
<form method="post" action="action.aspx?s=delUser">
<table>
<tr><th>ID</th><th>状态</th><th>用户名</th><th>企业名称</th><th>到期时间</th><th>注册时间</th><th>操作</th></tr>
<%= sList %>
</table>
<p><select name="a"><option value="1">审核</option><option value="0">删除（含产品、评论、留言）</option></select> <input type="submit" value="提交" /></p>
</form>
<p>共<%= iRecordCount %>个 第<%= iPageIndex %>/<%= iPageCount %>页
<a href="user.aspx?p=1&a=<%= a %>&<%= rsstr %>">首页</a>
<a href="user.aspx?p=<%= iTp %>&a=<%= a %>&<%= rsstr %>">上一页</a>
<a href="user.aspx?p=<%= iNp %>&a=<%= a %>&<%= rsstr %>">下一页</a>
<a href="user.aspx?p=<%= iPageCount %>&a=<%= a %>&<%= rsstr %>">尾页</a></p>
<p><a href="action.aspx?s=delUser1">清理三天前未填写资料的未审核注册</a> | <a href="action.aspx?s=updateSort">更新商家分类模板</a></p>
</body>
</html>
