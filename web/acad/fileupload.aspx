<%@ Page Language="C#" Inherits="acad_fileupload" %>
<%@ Register TagPrefix="uc" TagName="adminTop" Src="/acad/inc/adminTop.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>上传图片</title>
<script type="text/javascript">
function showDiv(id) { document.getElementById(id).style.display = "inline"; }
</script>
</head>
<body>
<uc:adminTop ID="AdminTop1" runat="server" />
<h3>上传图片</h3>
<form id="form1" runat="server" enctype="multipart/form-data">
<asp:FileUpload ID="imageFileUpLoad" runat="server" />
<asp:Button ID="actionUpLoad" Text="上传" OnClick="actionUpLoad_Click" runat="server" />
<span id="startUp" style="display:none">正在上传……</span>
<span id="uploadps" runat="server"></span>
</form>
<form name="fUp" action="#" onsubmit="return false">图片地址：<input type="text" name="path" size="50" /></form>
</body>
</html>
