<%@ Page Language="C#" Inherits="acad_comments" %>
<%@ Register TagPrefix="uc" TagName="adminTop" Src="/acad/inc/adminTop.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>信息评论</title>
<script type="text/javascript">
function checkAll(b) {
    var ids = document.getElementsByName("id");
    for (var i = 0; i < ids.length; i++) { ids[i].checked = b; }
}
</script>
</head>
<body>
<uc:adminTop ID="AdminTop1" runat="server" />
<h3>信息评论</h3>
<form method="get" action="comments.aspx">
<select name="s">
<option value="">全部评论</option>
<option value="0"<%= s == "0" ? " selected" : "" %>>未审核的</option>
<option value="1"<%= s == "1" ? " selected" : "" %>>已审核的</option>
</select>
关键字：<input type="text" name="k" value="<%= k %>" />
<input type="submit" value="查询" />
</form>
<form method="post" action="action.aspx?s=delComments">
<table>
<tr><th><input type="checkbox" onclick="checkAll(this.checked)" />ID</th><th>审核</th><th>信息</th><th>内容</th><th>时间</th><th>IP</th></tr>
<%= sList %>
</table>
<p>共 <%= iRecordCount %> 条，第 <%= iPageIndex %>/<%= iPageCount %> 页
<a href="comments.aspx?p=1&<%= sPageStr %>">首页</a>
<a href="comments.aspx?p=<%= iTp %>&<%= sPageStr %>">上一页</a>
<a href="comments.aspx?p=<%= iNp %>&<%= sPageStr %>">下一页</a>
<a href="comments.aspx?p=<%= iPageCount %>&<%= sPageStr %>">尾页</a></p>
<p>选中的评论：
<label><input type="radio" name="a" value="0" checked="checked" />审核</label>
<label><input type="radio" name="a" value="1" />删除</label>
<input type="submit" value="执行" /></p>
</form>
</body>
</html>
