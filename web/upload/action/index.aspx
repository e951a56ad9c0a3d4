<%@ Page Language="C#" Inherits="uploadac_index" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>上传图片</title>
<script type="text/javascript">function showDiv(id) { document.getElementById(id).style.display = "inline"; }</script>
</head>
<body>
<form id="upform" runat="server" enctype="multipart/form-data">
<asp:FileUpload ID="imageFileUpLoad" runat="server" />
<asp:Button ID="actionUpLoad" runat="server" Text="上传" OnClick="actionUpLoad_Click" />
<span id="startUp" style="display:none">正在上传...</span>
<div id="uploadps" runat="server"></div>
</form>
</body>
</html>
