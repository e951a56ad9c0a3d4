<%@ Page Language="C#" Inherits="acad_city" %>
<%@ Register TagPrefix="uc" TagName="adminTop" Src="/acad/inc/adminTop.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>地区管理</title>
<script type="text/javascript">
function edit(id) {
    var f = document.getElementById("fEdit");
    f.elements["id"].value = id;
    f.elements["name"].value = document.getElementById("i" + id).value;
    f.submit();
}
function del(id) {
    if (confirm("删除地区会同时删除它的下级地区，确定删除吗？")) {
        window.location.href = "action.aspx?s=citydel&id=" + id;
    }
}
</script>
</head>
<body>
<uc:adminTop ID="AdminTop1" runat="server" />
<h3>地区管理</h3>
<table border="1" cellpadding="4">
<tr><th>名称</th><th>排序</th><th>操作</th></tr>
<%= sSortList %>
</table>
<form id="fEdit" method="post" action="action.aspx?s=cityedit">
<input type="hidden" name="id" /><input type="hidden" name="name" />
</form>
<h3>添加地区</h3>
<form method="post" action="action.aspx?s=cityadd">
<p>上级地区：<select name="topid"><option value="0">顶级地区</option><%= sSelect %></select>
名称：<input type="text" name="name" /> <input type="submit" value="添加" /></p>
</form>
</body>
</html>
