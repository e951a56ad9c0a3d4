<%@ Page Language="C#" Inherits="admin_inc_upFile" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>上传图片</title>
<script type="text/javascript">
function showDiv(id) { document.getElementById(id).style.display = "inline"; }
</script>
</head>
<body style="margin:0">
<form id="form1" runat="server" enctype="multipart/form-data">
<asp:FileUpload ID="imageFileUpLoad" runat="server" />
<asp:Button ID="actionUpLoad" Text="上传" OnClick="actionUpLoad_Click" runat="server" />
<span id="startUp" style="display:none">正在上传……</span>
<span id="uploadps" runat="server"></span>
</form>
</body>
</html>
