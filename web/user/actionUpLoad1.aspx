<%@ Page Language="C#" Inherits="user_actionUpLoad1" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>上传图片</title></head>
<body style="margin:0">
<form id="upForm" runat="server">
<asp:FileUpload ID="imageFileUpLoad" runat="server" />
<asp:Button ID="actionUpLoad" runat="server" Text="上传" OnClick="actionUpLoad_Click" />
<div id="uploadps" runat="server"></div>
</form>
</body>
</html>
