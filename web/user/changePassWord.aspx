<%@ Page Language="C#" Inherits="user_changePassWord" %>
<%@ Register TagPrefix="uc" TagName="top" Src="/user/inc/userManageTop.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="/user/inc/userManageLeft.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>修改密码 - <%= sWebName %></title></head>
<body>
<uc:top ID="userManageTop" runat="server" />
<uc:left ID="userManageLeft" runat="server" />
<h3>修改密码</h3>
<form id="form1" runat="server">
<p>旧密码：<asp:TextBox ID="oldPassword" runat="server" TextMode="Password" /></p>
<p>新密码：<asp:TextBox ID="newPassword" runat="server" TextMode="Password" /> (6－16位)</p>
<p>确认密码：<asp:TextBox ID="newPassword1" runat="server" TextMode="Password" /></p>
<p><asp:Button ID="action_change" runat="server" Text="修改密码" OnClick="action_change_Click" /> <span id="changePs" runat="server" class="prompt"></span></p>
</form>
</body>
</html>
