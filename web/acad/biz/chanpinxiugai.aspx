<%@ Page Language="C#" Inherits="acad_biz_chanpinxiugai" %>
<%@ Register TagPrefix="uc" TagName="adminTop" Src="/acad/inc/adminTop.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>修改产品</title></head>
<body>
<uc:adminTop ID="AdminTop1" runat="server" />
<h3>修改产品 <%= id %></h3>
<p>发布时间：<%= msDate %> IP：<%= ip %></p>
<form method="post" action="action.aspx?s=chanpinxiugai&id=<%= sId %>">
<p>商家ID：<input type="text" name="uid" value="<%= uid %>" /></p>
<p>标题：<input type="text" name="title" value="<%= title %>" /></p>
<p>属性：<input type="text" name="sort" value="<%= sort %>" /> 推荐：<input type="text" name="sort2" value="<%= sort2 %>" size="3" /></p>
<p>价格：<input type="text" name="price" value="<%= price %>" /></p>
<p><img src="<%= pic %>" width="80" /> <input type="text" name="pic_path" value="<%= picpath %>" /></p>
<p><img src="<%= pic1 %>" width="80" /> <input type="text" name="pic_path1" value="<%= picpath1 %>" /></p>
<p><img src="<%= pic2 %>" width="80" /> <input type="text" name="pic_path2" value="<%= picpath2 %>" /></p>
<p><img src="<%= pic3 %>" width="80" /> <input type="text" name="pic_path3" value="<%= picpath3 %>" /></p>
<p>内容：<textarea name="content" rows="8" cols="60"><%= content %></textarea></p>
<p><input type="submit" value="修改" /></p>
</form>
</body>
</html>
