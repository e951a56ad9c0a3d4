<%@ Page Language="C#" Inherits="acad_config" %>
<%@ Register TagPrefix="uc" TagName="adminTop" Src="/acad/inc/adminTop.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>网站设置</title></head>
<body>
<uc:adminTop ID="AdminTop1" runat="server" />
<form id="Form1" runat="server">
<h3>网站设置</h3>
<table border="1" cellpadding="4">
<tr><td>网站名称</td><td><input type="text" id="name" runat="server" size="40" /></td></tr>
<tr><td>网站域名</td><td><input type="text" id="domain" runat="server" size="40" /></td></tr>
<tr><td>网站标题</td><td><input type="text" id="title" runat="server" size="60" /></td></tr>
<tr><td>关键字</td><td><input type="text" id="keywords" runat="server" size="60" /></td></tr>
<tr><td>网站描述</td><td><input type="text" id="description" runat="server" size="60" /></td></tr>
<tr><td>城市名称</td><td><input type="text" id="city" runat="server" /></td></tr>
<tr><td>电话</td><td><input type="text" id="tel" runat="server" /></td></tr>
<tr><td>QQ</td><td><input type="text" id="qq" runat="server" /></td></tr>
<tr><td>Email</td><td><input type="text" id="email" runat="server" /></td></tr>
<tr><td>地址</td><td><input type="text" id="address" runat="server" size="60" /></td></tr>
<tr><td>备案号</td><td><input type="text" id="ipc" runat="server" /></td></tr>
<tr><td>统计代码</td><td><textarea id="stat" runat="server" cols="60" rows="3"></textarea></td></tr>
<tr><td>信息审核</td><td><input type="checkbox" id="cbS3" runat="server" />只显示审核过的信息</td></tr>
<tr><td>评论审核</td><td><input type="checkbox" id="cbS5" runat="server" />只显示审核过的评论</td></tr>
<tr><td>商家二级域名</td><td><input type="checkbox" id="cbS7" runat="server" />商家页面使用 www.用户名.域名</td></tr>
<tr><td>列表显示方式</td><td><asp:RadioButton ID="rbS80" runat="server" GroupName="s8" Text="方框" /> <asp:RadioButton ID="rbS81" runat="server" GroupName="s8" Text="列表" /></td></tr>
<tr><td>列表每页信息数</td><td><input type="text" id="s1" runat="server" size="6" /></td></tr>
<tr><td>置顶所需票数</td><td><input type="text" id="s2" runat="server" size="6" /></td></tr>
<tr><td>index_1 信息数</td><td><input type="text" id="s4" runat="server" size="6" /></td></tr>
<tr><td>上传大小限制(KB)</td><td><input type="text" id="s6" runat="server" size="6" /></td></tr>
<tr><td>网站公告</td><td><textarea id="sitesay" runat="server" cols="60" rows="4"></textarea></td></tr>
<tr><td>发布须知</td><td><textarea id="sitesay1" runat="server" cols="60" rows="4"></textarea></td></tr>
<tr><td>关于我们</td><td><textarea id="about" runat="server" cols="60" rows="6"></textarea></td></tr>
<tr><td></td><td><input type="submit" id="btPost" runat="server" value="保存" onserverclick="btPost_ServerClick" /></td></tr>
</table>
</form>
<%= sJs %>
</body>
</html>
