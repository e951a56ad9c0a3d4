<%@ Page Language="C#" Inherits="acad_biz_picManage" %>
<%@ Register TagPrefix="uc" TagName="adminTop" Src="/acad/inc/adminTop.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>图片管理</title></head>
<body>
<uc:adminTop ID="AdminTop1" runat="server" />
<h3>图片管理（/upload/，共<%= iFileCount %>个文件）</h3>
<table>
<tr><th>文件</th><th>大小</th><th>标记</th><th>操作</th></tr>
<%= sList %>
</table>
</body>
</html>
