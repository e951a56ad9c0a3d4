<%@ Page Language="C#" Inherits="acad_biz_editUser" %>
<%@ Register TagPrefix="uc" TagName="adminTop" Src="/acad/inc/adminTop.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>修改企业</title></head>
<body>
<uc:adminTop ID="AdminTop1" runat="server" />
<h3>修改企业：<%= user_name %> <%= power %></h3>
<p>注册时间：<%= date %> 注册IP：<%= regIp %> 登录IP：<%= loginIp %> 到期时间：<%= over_date %></p>
<form method="post" action="action.aspx?s=editUser&id=<%= id %>">
<p>编号：<input type="text" name="num" value="<%= num %>" /></p>
<p>企业名称：<input type="text" name="name" value="<%= name %>" /></p>
<p>Email：<input type="text" name="email" value="<%= email %>" /></p>
<p>电话：<input type="text" name="tel" value="<%= tel %>" /> 手机：<input type="text" name="phone" value="<%= phone %>" /> 传真：<input type="text" name="faxes" value="<%= faxes %>" /></p>
<p>地区：<input type="text" name="address" value="<%= address %>" /> 城市：<input type="text" name="city" value="<%= city %>" /> 地址：<input type="text" name="address_1" value="<%= address_1 %>" /></p>
<p>大类：<input type="text" name="sort" value="<%= sort %>" /> 小类：<input type="text" name="sort_1" value="<%= sort_1 %>" /> 经营范围：<input type="text" name="sort_2" value="<%= sort_2 %>" /></p>
<p>关键字：<input type="text" name="keysWord" value="<%= keysword %>" /></p>
<p>简介：<textarea name="about" rows="6" cols="60"><%= about %></textarea></p>
<p>Logo：<input type="text" name="pic" value="<%= pic %>" /> 顶部图：<input type="text" name="top_pic" value="<%= top_pic %>" /> 背景图：<input type="text" name="bg_pic" value="<%= bg_pic %>" /></p>
<p>网址：<input type="text" name="url" value="<%= url %>" /> 视频：<input type="text" name="video" value="<%= video %>" /> 模板：<input type="text" name="page_style" value="<%= page_style %>" /></p>
<p>人气：<input type="text" name="point" value="<%= point %>" /> 今日人气：<input type="text" name="todayPoint" value="<%= todayPoint %>" /> 评论数：<input type="text" name="reviewCount" value="<%= reviewCount %>" /> 举报数：<input type="text" name="kill" value="<%= kill %>" /></p>
<p>域名：<input type="text" name="domain" value="<%= domain %>" /> 域名到期：<input type="text" name="domainDate" value="<%= domainDate %>" /></p>
<p>VIP：<select name="vip"><option value="0"<%= vip == "1" ? "" : " selected" %>>否</option><option value="1"<%= vip == "1" ? " selected" : "" %>>是</option></select>
开始：<input type="text" name="vstartdate" value="<%= vstartdate %>" /> 结束：<input type="text" name="voverdate" value="<%= voverdate %>" /></p>
<p>友情链接：<textarea name="link" rows="4" cols="60"><%= link %></textarea></p>
<p><input type="submit" value="修改" /></p>
</form>
<form method="post" action="action.aspx?s=editPass&id=<%= id %>">
<p>新密码：<input type="password" name="password" /> <input type="submit" value="修改密码" /></p>
</form>
</body>
</html>
