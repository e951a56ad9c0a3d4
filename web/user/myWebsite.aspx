<%@ Page Language="C#" Inherits="user_myWebsite" %>
<%@ Register TagPrefix="uc" TagName="top" Src="/inc/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="foot" Src="/inc/foot.ascx" %>
<%@ Register TagPrefix="uc" TagName="userManageTop" Src="/user/inc/userManageTop.ascx" %>
<%@ Register TagPrefix="uc" TagName="userManageLeft" Src="/user/inc/userManageLeft.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>网站设置 - <%= sWebName %></title></head>
<body>
<uc:top ID="top" runat="server" />
<uc:userManageTop ID="userManageTop" runat="server" />
<uc:userManageLeft ID="userManageLeft" runat="server" selectValue="2" />
<form method="post" action="action.aspx?s=website" name="websiteForm">
<h3>网站设置（<%= user_name %>）</h3>
<p>头部图片：<input type="text" name="top_pic" value="<%= top_pic %>" />
<iframe src="actionUpLoad.aspx?fn=websiteForm&amp;tn=top_pic" width="400" height="30" frameborder="0" scrolling="no"></iframe></p>
<p>背景图片：<input type="text" name="bg_pic" value="<%= bg_pic %>" />
<iframe src="actionUpLoad.aspx?fn=websiteForm&amp;tn=bg_pic" width="400" height="30" frameborder="0" scrolling="no"></iframe></p>
<p>产品分类：<input type="text" name="sort_2" value="<%= sort_2 %>" size="60" /> 用“,”分隔</p>
<p>版面样式：<input type="text" name="style" value="<%= style %>" size="4" /></p>
<p>网站简介：<textarea name="about" rows="6" cols="60"><%= about %></textarea></p>
<p><input type="submit" value="保存" /></p>
</form>
<uc:foot ID="foot" runat="server" />
</body>
</html>
