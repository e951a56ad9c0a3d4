<%@ Page Language="C#" Inherits="user_actionRevert" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>回复评价</title></head>
<body>
<form id="form1" runat="server">
<h3>回复评价</h3>
<div id="reviewContent" runat="server"></div>
<p><asp:TextBox ID="reviewRevert" runat="server" TextMode="MultiLine" Rows="5" Columns="50" /></p>
<p><asp:Button ID="reviewSubmit" runat="server" Text="回复" OnClick="reviewSubmit_Click" /></p>
</form>
</body>
</html>
