<%@ Page Language="C#" Inherits="user_actionUpLoad" %>
<%@ Register TagPrefix="uc" TagName="fileUpLoad" Src="/inc/fileUpLoad.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>上传图片</title>
<script type="text/javascript">function showDiv(id){document.getElementById(id).style.display="";}</script></head>
<body style="margin:0">
<form id="upForm" runat="server">
<uc:fileUpLoad ID="fileUpLoad" runat="server" />
<span id="startUp" style="display:none">上传中…</span>
</form>
</body>
</html>
