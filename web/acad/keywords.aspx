<%@ Page Language="C#" Inherits="acad_keywords" %>
<%@ Register TagPrefix="uc" TagName="adminTop" Src="/acad/inc/adminTop.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>热门关键字</title>
<script type="text/javascript">
function checkAll(b) {
    var ids = document.getElementsByName("id");
    for (var i = 0; i < ids.length; i++) { ids[i].checked = b; }
}
</script>
</head>
<body>
<uc:adminTop ID="AdminTop1" runat="server" />
<h3>热门关键字</h3>
<form method="get" action="keywords.aspx">
排序：<select name="a">
<option value="0"<%= a == "0" ? " selected" : "" %>>最新</option>
<option value="1"<%= a == "1" ? " selected" : "" %>>搜索次数</option>
<option value="2"<%= a == "2" ? " selected" : "" %>>长的在前</option>
<option value="3"<%= a == "3" ? " selected" : "" %>>短的在前</option>
<option value="4"<%= a == "4" ? " selected" : "" %>>未启用的在前</option>
</select>
关键字：<input type="text" name="k" value="<%= k %>" />
<input type="submit" value="查询" />
<a href="action.aspx?s=updateHotKeys">更新头部热门关键字</a>
</form>
<form method="post" action="action.aspx?s=keywords">
<p><input type="checkbox" onclick="checkAll(this.checked)" />全选</p>
<ul id="divKList" runat="server"></ul>
<p>共 <%= iRecordCount %> 个，第 <%= iPageIndex %>/<%= iPageCount %> 页
<a href="keywords.aspx?p=1&a=<%= a %>&k=<%= k %>">首页</a>
<a href="keywords.aspx?p=<%= iTp %>&a=<%= a %>&k=<%= k %>">上一页</a>
<a href="keywords.aspx?p=<%= iNp %>&a=<%= a %>&k=<%= k %>">下一页</a>
<a href="keywords.aspx?p=<%= iPageCount %>&a=<%= a %>&k=<%= k %>">尾页</a></p>
<p>选中的关键字：
<label><input type="radio" name="a" value="2" checked="checked" />启用</label>
<label><input type="radio" name="a" value="1" />删除</label>
<input type="submit" value="执行" /></p>
</form>
</body>
</html>
