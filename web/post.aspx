<%@ Page Language="C#" Inherits="post" %>
<%@ Register TagPrefix="uc" TagName="top" Src="/inc/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="foot" Src="/inc/foot.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>发布信息 - <%= sWebName %></title>
<script type="text/javascript">
function upok() { document.getElementById("picshow").innerHTML = "<img src=\"/" + document.postform.pic.value + "\" width=\"120\" />"; }
</script>
</head>
<body>
<uc:top ID="top" runat="server" />
<h3>发布信息：<%= sSort1 %> &gt; <%= sSort2 %></h3>
<p class="sitesay"><%= sWebSitesay1 %></p>
<p class="ps" style="color:red"><%= Request.Cookies["zenravel"] != null ? Server.UrlDecode(Request.Cookies["zenravel"]["stateStr"] ?? "") : "" %></p>
<form name="postform" method="post" action="/action/index.aspx?s=postMess">
<p>分　　类：<% tool.showSort("sort"); %></p>
<p>标　　题：<input type="text" name="u0d7su" value="<%= title %>" size="50" /></p>
<p>内　　容：<textarea name="c" rows="8" cols="60"><%= content %></textarea></p>
<p>价　　格：<input type="text" name="price" value="<%= price %>" size="8" /> 元（0 为面议）</p>
<p>地　　区：<% tools.vShowAddressSelect("address"); %> 详细地址：<input type="text" name="address1" value="<%= address1 %>" /></p>
<p>有 效 期：<select name="overdate"><option value="7">一周</option><option value="30">一个月</option><option value="90">三个月</option><option value="365">一年</option></select></p>
<p>联 系 人：<input type="text" name="name" value="<%= name %>" /></p>
<p>手　　机：<input type="text" name="tel" value="<%= tel %>" /></p>
<p>电　　话：<input type="text" name="phone" value="<%= phone %>" /></p>
<p>Q　　Q：<input type="text" name="qq" value="<%= qq %>" /></p>
<p>图　　片：<input type="text" name="pic" value="<%= pic %>" readonly="readonly" /><span id="picshow"></span><br />
<iframe src="/upload/action/index.aspx?tn=pic&amp;fn=postform&amp;dn=upok" width="500" height="60" frameborder="0" scrolling="no"></iframe></p>
<p>管理密码：<input type="password" name="adminpassword" value="<%= adminpassword %>" /> 6-16位，删除信息时使用</p>
<p>验 证 码：<input type="text" name="validate" size="6" /> <img src="/inc/validate.aspx?<%= sRandom %>" alt="验证码" /></p>
<p><input type="submit" value="发布信息" /></p>
</form>
<script type="text/javascript">
var f = document.postform;
f.sort.value = "<%= sort != "" ? sort : sSort %>";
if ("<%= address %>" != "") f.address.value = "<%= address %>";
if ("<%= overdate %>" != "") f.overdate.value = "<%= overdate %>";
</script>
<uc:foot ID="foot" runat="server" />
</body>
</html>
