<%@ Control Language="C#" Inherits="acad_inc_adminTop" %>
<div class="adminTop">
<a href="/<%= adminPath %>/index.aspx">后台首页</a> |
<a href="/<%= adminPath %>/config.aspx">网站设置</a> |
<a href="/<%= adminPath %>/ad.aspx">广告设置</a> |
<a href="/<%= adminPath %>/link.aspx">导航链接</a> |
<a href="/<%= adminPath %>/link1.aspx">友情链接</a> |
<a href="/<%= adminPath %>/city.aspx">地区</a> |
<a href="/<%= adminPath %>/sort.aspx">信息分类</a> |
<a href="/<%= adminPath %>/bizsort.aspx">商家分类</a> |
<a href="/<%= adminPath %>/mess.aspx">信息管理</a> |
<a href="/<%= adminPath %>/comments.aspx">信息评论</a> |
<a href="/<%= adminPath %>/keywords.aspx">热门关键字</a> |
<a href="/<%= adminPath %>/fileupload.aspx?fn=fUp&tn=path">上传</a> |
<a href="/<%= adminPath %>/biz/user.aspx">商家管理</a> |
<a href="/<%= adminPath %>/biz/review.aspx">商家评价</a> |
<a href="/<%= adminPath %>/biz/liuyan.aspx">商家留言</a> |
<a href="/<%= adminPath %>/biz/chanpin.aspx">商家产品</a> |
<a href="/<%= adminPath %>/biz/picManage.aspx">图片管理</a> |
<a href="/<%= adminPath %>/password.aspx">管理员帐号</a> |
<a href="/<%= adminPath %>/action.aspx?s=quit">退出</a>
</div>
