<%@ Page Language="C#" Inherits="postsort" %>
<%@ Register TagPrefix="uc" TagName="top" Src="/inc/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="foot" Src="/inc/foot.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>发布信息 选择分类 - <%= sWebCity %> <%= sWebName %></title></head>
<body>
<uc:top ID="top" runat="server" />
<h3>发布信息：请选择分类</h3>
<div id="msort" class="msort" runat="server"></div>
<uc:foot ID="foot" runat="server" />
</body>
</html>
