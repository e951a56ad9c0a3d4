<%@ Page Language="C#" Inherits="user_messManage" %>
<%@ Register TagPrefix="uc" TagName="top" Src="/inc/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="foot" Src="/inc/foot.ascx" %>
<%@ Register TagPrefix="uc" TagName="userManageTop" Src="/user/inc/userManageTop.ascx" %>
<%@ Register TagPrefix="uc" TagName="userManageLeft" Src="/user/inc/userManageLeft.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>产品管理 - <%= sWebName %></title></head>
<body>
<uc:top ID="top" runat="server" />
<uc:userManageTop ID="userManageTop" runat="server" />
<uc:userManageLeft ID="userManageLeft" runat="server" selectValue="4" />
<h3>产品管理</h3>
<table>
<tr><th>分类</th><th>标题</th><th>排序</th><th>价格</th><th>操作</th></tr>
<%= messStr %>
</table>
<p><%= pageStr %></p>
<uc:foot ID="foot" runat="server" />
</body>
</html>
