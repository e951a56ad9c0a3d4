<%@ Page Language="C#" Inherits="acad_password" %>
<%@ Register TagPrefix="uc" TagName="adminTop" Src="/acad/inc/adminTop.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>管理员帐号</title></head>
<body>
<uc:adminTop ID="AdminTop1" runat="server" />
<form id="form1" runat="server">
<h3>管理员帐号</h3>
<p>用户名：<input type="text" id="tUserName" runat="server" /></p>
<p>新密码：<input type="password" id="tPassWord" runat="server" /></p>
<p>确认密码：<input type="password" id="tPassWord1" runat="server" /></p>
<p><input type="submit" id="bnRePassWord" runat="server" value="修改" onserverclick="bnRePassWord_ServerClick" /></p>
</form>
<%= sJs %>
</body>
</html>
