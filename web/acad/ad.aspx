<%@ Page Language="C#" Inherits="acad_ad" %>
<%@ Register TagPrefix="uc" TagName="adminTop" Src="/acad/inc/adminTop.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>广告设置</title></head>
<body>
<uc:adminTop ID="AdminTop1" runat="server" />
<form id="form1" runat="server">
<h3>广告设置</h3>
<table border="1" cellpadding="4">
<tr><td>广告位1（首页）</td><td><textarea id="ad1" runat="server" cols="80" rows="4"></textarea></td></tr>
<tr><td>广告位2（信息列表）</td><td><textarea id="ad2" runat="server" cols="80" rows="4"></textarea></td></tr>
<tr><td>广告位3（信息内容页）</td><td><textarea id="ad3" runat="server" cols="80" rows="4"></textarea></td></tr>
<tr><td>广告位4（商家首页）</td><td><textarea id="ad4" runat="server" cols="80" rows="4"></textarea></td></tr>
<tr><td>广告位5（商家首页）</td><td><textarea id="ad5" runat="server" cols="80" rows="4"></textarea></td></tr>
<tr><td>广告位6（商家展示页）</td><td><textarea id="ad6" runat="server" cols="80" rows="4"></textarea></td></tr>
<tr><td>广告位7（搜索页）</td><td><textarea id="ad7" runat="server" cols="80" rows="4"></textarea></td></tr>
<tr><td>广告位8（首页）</td><td><textarea id="ad8" runat="server" cols="80" rows="4"></textarea></td></tr>
<tr><td>广告位9（首页、信息列表）</td><td><textarea id="ad9" runat="server" cols="80" rows="4"></textarea></td></tr>
<tr><td></td><td><input type="submit" id="btPost" runat="server" value="保存" onserverclick="btPost_ServerClick" /></td></tr>
</table>
</form>
<%= sJs %>
</body>
</html>
