<%@ Page Language="C#" Inherits="acad_bizsort" %>
<%@ Register TagPrefix="uc" TagName="adminTop" Src="/acad/inc/adminTop.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>商家分类</title>
<style>a img{width:16px;height:16px}</style>
<script type="text/javascript">
function edit(id) {
    var f = document.getElementById("fEdit");
    f.elements["id"].value = id;
    f.elements["name"].value = document.getElementById("i" + id).value;
    f.submit();
}
function del(id) {
    if (confirm("删除分类及其子分类？")) { window.location.href = "action.aspx?s=bizsortdel&id=" + id; }
}
</script>
</head>
<body>
<uc:adminTop ID="AdminTop1" runat="server" />
<h3>商家分类</h3>
<form method="post" action="action.aspx?s=bizsortadd">
<p>添加分类：<select name="topid"><option value="0">一级分类</option><%= sSelect %></select>
<input type="text" name="name" /> <input type="submit" value="添加" /></p>
</form>
<table>
<tr><th>分类名称</th><th>排序</th><th>操作</th></tr>
<%= sSortList %>
</table>
<form id="fEdit" method="post" action="action.aspx?s=bizsortedit"><input type="hidden" name="id" /><input type="hidden" name="name" /></form>
</body>
</html>
