<%@ Page Language="C#" Inherits="acad_edit" %>
<%@ Register TagPrefix="uc" TagName="adminTop" Src="/acad/inc/adminTop.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>修改信息</title>
<style>#msort,#divAddress{display:none;border:1px solid #ccc} .ssort li{display:inline;margin-right:8px;cursor:pointer}</style>
<script type="text/javascript">
function dis(id) {
    var d = document.getElementById(id);
    d.style.display = d.style.display == "block" ? "none" : "block";
}
function changesort(v) {
    document.getElementById("tbSort").value = v;
    document.getElementById("msort").style.display = "none";
}
function showPic() {
    document.getElementById("picView").src = "/" + document.getElementById("tbPic").value;
}
function changeaddress(v) {
    document.getElementById("tbAddress").value = v;
    document.getElementById("divAddress").style.display = "none";
}
</script>
</head>
<body>
<uc:adminTop ID="AdminTop1" runat="server" />
<h3>修改信息</h3>
<form id="form1" runat="server">
<table>
<tr><td>状态</td><td><asp:RadioButton ID="rbPowerTrue" GroupName="power" Text="已审核" runat="server" /> <asp:RadioButton ID="rbPowerFalse" GroupName="power" Text="未审核" runat="server" /></td></tr>
<tr><td>置顶</td><td><asp:RadioButton ID="rbTopFalse" GroupName="top" Text="不置顶" runat="server" /> <asp:RadioButton ID="rbTopTrue" GroupName="top" Text="置顶" runat="server" /> <asp:RadioButton ID="rbTopTrue2" GroupName="top" Text="置顶2" runat="server" /> <asp:RadioButton ID="rbTopTrue4" GroupName="top" Text="置顶4" runat="server" />
 置顶过期：<asp:TextBox ID="tbTopOverDate" runat="server" /></td></tr>
<tr><td>标题</td><td><asp:TextBox ID="tbTitle" runat="server" Columns="50" /></td></tr>
<tr><td>分类</td><td><asp:TextBox ID="tbSort" runat="server" /><div id="msort" runat="server"></div></td></tr>
<tr><td>所在地</td><td><asp:TextBox ID="tbAddress" runat="server" /><div id="divAddress" runat="server"></div></td></tr>
<tr><td>价格</td><td><asp:TextBox ID="tbPrice" runat="server" /></td></tr>
<tr><td>内容</td><td><asp:TextBox ID="tbContent" runat="server" TextMode="MultiLine" Columns="60" Rows="8" /></td></tr>
<tr><td>联系人</td><td><asp:TextBox ID="tbName" runat="server" /></td></tr>
<tr><td>电话</td><td><asp:TextBox ID="tbTel" runat="server" /></td></tr>
<tr><td>手机</td><td><asp:TextBox ID="tbPhone" runat="server" /></td></tr>
<tr><td>QQ</td><td><asp:TextBox ID="tbQq" runat="server" /></td></tr>
<tr><td>链接</td><td><asp:TextBox ID="tbUrl" runat="server" /></td></tr>
<tr><td>图片</td><td><asp:TextBox ID="tbPic" runat="server" /><br />
<img id="picView" src="<%= sPicPath == "" ? "" : "/" + sPicPath %>" height="80" alt="" /><br />
<iframe src="inc/upFile.aspx?fn=forms.form1&tn=tbPic&js=showPic()" width="420" height="50" frameborder="0" scrolling="no"></iframe></td></tr>
<tr><td>发布时间</td><td><asp:TextBox ID="tbDate" runat="server" /></td></tr>
<tr><td>过期时间</td><td><asp:TextBox ID="tbOverDate" runat="server" /></td></tr>
<tr><td>扣分数</td><td><asp:TextBox ID="tbTpoint" runat="server" /></td></tr>
<tr><td></td><td><asp:Button ID="btEdit" Text="修改" OnClick="btEdit_Click" runat="server" /></td></tr>
</table>
</form>
<%= sJs %>
</body>
</html>
