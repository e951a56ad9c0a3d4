<%@ Page Language="C#" Inherits="user_fabu" %>
<%@ Register TagPrefix="uc" TagName="top" Src="/inc/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="foot" Src="/inc/foot.ascx" %>
<%@ Register TagPrefix="uc" TagName="userManageTop" Src="/user/inc/userManageTop.ascx" %>
<%@ Register TagPrefix="uc" TagName="userManageLeft" Src="/user/inc/userManageLeft.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>发布产品 - <%= sWebName %></title>
<script type="text/javascript">
function showStartUp(n){document.getElementById(n+"_ps").innerHTML="上传中…";}
function valiUpPic(n,p){document.getElementById(n+"_ps").innerHTML="";if(p!="")document.getElementsByName(n)[0].value=p;}
</script></head>
<body>
<uc:top ID="top" runat="server" />
<uc:userManageTop ID="userManageTop" runat="server" />
<uc:userManageLeft ID="userManageLeft" runat="server" selectValue="3" />
<form method="post" action="action.aspx?s=fabu" name="fabuForm">
<h3>发布产品</h3>
<p>标题：<input type="text" name="title" size="50" /> <label><input type="checkbox" name="sort2" value="1" />推荐</label></p>
<p>分类：<select name="sort"><%= tools.getUserSort(uid) %></select> 分类在“网站设置”里填写</p>
<p>价格：<input type="text" name="price" size="8" /></p>
<p>图片1：<input type="text" name="pic_path" /> <span id="pic_path_ps"></span><iframe src="actionUpLoad1.aspx?n=pic_path" width="300" height="30" frameborder="0" scrolling="no"></iframe></p>
<p>图片2：<input type="text" name="pic_path1" /> <span id="pic_path1_ps"></span><iframe src="actionUpLoad1.aspx?n=pic_path1" width="300" height="30" frameborder="0" scrolling="no"></iframe></p>
<p>图片3：<input type="text" name="pic_path2" /> <span id="pic_path2_ps"></span><iframe src="actionUpLoad1.aspx?n=pic_path2" width="300" height="30" frameborder="0" scrolling="no"></iframe></p>
<p>图片4：<input type="text" name="pic_path3" /> <span id="pic_path3_ps"></span><iframe src="actionUpLoad1.aspx?n=pic_path3" width="300" height="30" frameborder="0" scrolling="no"></iframe></p>
<p>内容：<textarea name="content" rows="8" cols="60"></textarea></p>
<p><input type="submit" value="发布" /></p>
</form>
<uc:foot ID="foot" runat="server" />
</body>
</html>
