<%@ Page Language="C#" Inherits="user_review" %>
<%@ Register TagPrefix="uc" TagName="top" Src="/user/inc/userManageTop.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="/user/inc/userManageLeft.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>评价管理 - <%= sWebName %></title></head>
<body>
<uc:top ID="userManageTop" runat="server" />
<uc:left ID="userManageLeft" runat="server" selectValue="5" />
<h3>评价管理</h3>
<%= reviewStr %>
<div class="page"><%= pageStr %></div>
</body>
</html>
