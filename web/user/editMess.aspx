<%@ Page Language="C#" Inherits="user_editMess" %>
<%@ Register TagPrefix="uc" TagName="top" Src="/inc/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="foot" Src="/inc/foot.ascx" %>
<%@ Register TagPrefix="uc" TagName="userManageTop" Src="/user/inc/userManageTop.ascx" %>
<%@ Register TagPrefix="uc" TagName="userManageLeft" Src="/user/inc/userManageLeft.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>修改产品 - <%= sWebName %></title>
<script type="text/javascript">
function showStartUp(n){document.getElementById(n+"_ps").innerHTML="上传中…";}
function valiUpPic(n,p){document.getElementById(n+"_ps").innerHTML="";if(p!="")document.getElementsByName(n)[0].value=p;}
</script></head>
<body>
<uc:top ID="top" runat="server" />
<uc:userManageTop ID="userManageTop" runat="server" />
<uc:userManageLeft ID="userManageLeft" runat="server" selectValue="4" />
<form method="post" action="action.aspx?s=edit" name="editForm">
<h3>修改产品</h3>
<input type="hidden" name="id" value="<%= id %>" />
<p>标题：<input type="text" name="title" size="50" value="<%= title %>" /> <label><input type="checkbox" name="sort2" value="1" <%= sort2 %> />推荐</label></p>
<p>分类：<select name="sort"><option value="<%= sort %>"><%= sort %></option><%= tools.getUserSort(uid) %></select></p>
<p>价格：<input type="text" name="price" size="8" value="<%= price %>" /></p>
<p>图片1：<input type="text" name="pic_path" value="<%= pic_path %>" /> <span id="pic_path_ps"></span><iframe src="actionUpLoad1.aspx?n=pic_path" width="300" height="30" frameborder="0" scrolling="no"></iframe></p>
<p>图片2：<input type="text" name="pic_path1" value="<%= pic_path1 %>" /> <span id="pic_path1_ps"></span><iframe src="actionUpLoad1.aspx?n=pic_path1" width="300" height="30" frameborder="0" scrolling="no"></iframe></p>
<p>图片3：<input type="text" name="pic_path2" value="<%= pic_path2 %>" /> <span id="pic_path2_ps"></span><iframe src="actionUpLoad1.aspx?n=pic_path2" width="300" height="30" frameborder="0" scrolling="no"></iframe></p>
<p>图片4：<input type="text" name="pic_path3" value="<%= pic_path3 %>" /> <span id="pic_path3_ps"></span><iframe src="actionUpLoad1.aspx?n=pic_path3" width="300" height="30" frameborder="0" scrolling="no"></iframe></p>
<p>内容：<textarea name="content" rows="8" cols="60"><%= content %></textarea></p>
<p><input type="submit" value="修改" /></p>
</form>
<uc:foot ID="foot" runat="server" />
</body>
</html>
