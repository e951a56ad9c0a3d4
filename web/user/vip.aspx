<%@ Page Language="C#" Inherits="user_vip" %>
<%@ Register TagPrefix="uc" TagName="top" Src="/user/inc/userManageTop.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="/user/inc/userManageLeft.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>VIP会员 - <%= sWebName %></title></head>
<body>
<uc:top ID="userManageTop" runat="server" />
<uc:left ID="userManageLeft" runat="server" />
<h3>VIP会员</h3>
<p>此功能只对VIP会员开放。成为<%= sWebName %>VIP会员，可使用留言管理、友情链接、域名绑定和独立的企业网站。</p>
<p>请与网站管理员联系开通VIP。</p>
</body>
</html>
