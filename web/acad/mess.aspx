<%@ Page Language="C#" Inherits="acad_mess" %>
<%@ Register TagPrefix="uc" TagName="adminTop" Src="/acad/inc/adminTop.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>信息管理</title>
<script type="text/javascript">
function checktel(tel) { window.location.href = "mess.aspx?k=" + tel; }
function checkAll(b) {
    var ids = document.getElementsByName("id");
    for (var i = 0; i < ids.length; i++) { ids[i].checked = b; }
}
</script>
</head>
<body>
<uc:adminTop ID="AdminTop1" runat="server" />
<h3>信息管理</h3>
<form method="get" action="mess.aspx">
<select name="w">
<option value="">全部信息</option>
<option value="1"<%= w == "1" ? " selected" : "" %>>未审核的</option>
<option value="2"<%= w == "2" ? " selected" : "" %>>置顶的</option>
<option value="3"<%= w == "3" ? " selected" : "" %>>置顶过期的</option>
<option value="4"<%= w == "4" ? " selected" : "" %>>过期的</option>
</select>
关键字：<input type="text" name="k" value="<%= k %>" />
每页：<input type="text" name="c" value="<%= c %>" size="3" />
<input type="submit" value="查询" />
<a href="action.aspx?s=delTopMess">取消过期的置顶</a>
</form>
<form method="post" action="action.aspx?s=mess">
<table>
<tr><th><input type="checkbox" onclick="checkAll(this.checked)" />ID</th><th>审核</th><th>置顶</th><th>信息</th><th>时间</th><th>操作</th></tr>
<%= sList %>
</table>
<p>共 <%= iRecordCount %> 条，第 <%= iPageIndex %>/<%= iPageCount %> 页
<a href="mess.aspx?p=1&<%= rsstr %>">首页</a>
<a href="mess.aspx?p=<%= iTp %>&<%= rsstr %>">上一页</a>
<a href="mess.aspx?p=<%= iNp %>&<%= rsstr %>">下一页</a>
<a href="mess.aspx?p=<%= iPageCount %>&<%= rsstr %>">尾页</a></p>
<p>选中的信息：
<label><input type="radio" name="a" value="0" />删除</label>
<label><input type="radio" name="a" value="1" checked="checked" />审核</label>
<label><input type="radio" name="a" value="2" />置顶</label> <input type="text" name="day" value="7" size="3" />天
<label><input type="radio" name="a" value="3" />取消置顶</label>
<input type="submit" value="执行" /></p>
</form>
</body>
</html>
