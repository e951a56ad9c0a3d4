<%@ Page Language="C#" Inherits="user_index" %>
<%@ Register TagPrefix="uc" TagName="top" Src="/inc/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="foot" Src="/inc/foot.ascx" %>
<%@ Register TagPrefix="uc" TagName="userManageTop" Src="/user/inc/userManageTop.ascx" %>
<%@ Register TagPrefix="uc" TagName="userManageLeft" Src="/user/inc/userManageLeft.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>基本资料 - <%= sWebName %></title>
<script type="text/javascript">
function showStartUp(n){document.getElementById(n+"_ps").innerHTML="上传中…";}
function valiUpPic(n,p){document.getElementById(n+"_ps").innerHTML="";if(p!="")document.getElementsByName(n)[0].value=p;}
</script></head>
<body>
<uc:top ID="top" runat="server" />
<uc:userManageTop ID="userManageTop" runat="server" />
<uc:userManageLeft ID="userManageLeft" runat="server" selectValue="1" />
<form method="post" action="action.aspx?s=usermess" name="userForm">
<h3>基本资料</h3>
<p>公司名称：<input type="text" name="name" value="<%= name %>" /></p>
<p>公司图片：<input type="text" name="pic" value="<%= pic %>" /> <span id="pic_ps"></span>
<iframe src="actionUpLoad1.aspx?n=pic" width="300" height="30" frameborder="0" scrolling="no"></iframe></p>
<p>商家分类：<%= sort %> <%= sort_1 %> <%= tools.showSortSelect("sort", "sort_1") %></p>
<p>所在地：<%= tools.idToAddress(address) %> <% tools.vShowAddressSelect1("address"); %> 地市：<input type="text" name="city" value="<%= city %>" /></p>
<p>具体地址：<input type="text" name="address_1" value="<%= address_1 %>" /></p>
<p>电话：<input type="text" name="phone" value="<%= phone %>" /></p>
<p>传真：<input type="text" name="faxes" value="<%= faxes %>" /></p>
<p>手机：<input type="text" name="tel" value="<%= tel %>" /></p>
<p>QQ：<input type="text" name="qq" value="<%= qq %>" /></p>
<p>营业时间：<input type="text" name="businesshours" value="<%= businesshours %>" /></p>
<p>关键字：<input type="text" name="keysword" value="<%= keysword %>" /> 用“,”分隔</p>
<p>网站简介：<textarea name="about" rows="6" cols="60"><%= about %></textarea></p>
<p><input type="submit" value="保存" /></p>
</form>
<uc:foot ID="foot" runat="server" />
</body>
</html>
