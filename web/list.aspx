<%@ Page Language="C#" Inherits="list" %>
<%@ Register TagPrefix="uc" TagName="top" Src="/inc/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="foot" Src="/inc/foot.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title><%= sWebTitle %> - <%= sWebName %></title>
<script type="text/javascript">
function checktel(n) { window.open("http://www.baidu.com/s?wd=" + n); }
function changedisplaytype(t) { document.cookie = "displaytype=" + t + ";path=/"; window.location.reload(); }
function gomoney() { var f = document.getElementById("moneyform"); window.location.href = "<%= sReUrl %>".replace("MU", f.m1.value + "," + f.m2.value); return false; }
</script>
</head>
<body>
<uc:top ID="top" runat="server" />
<div class="ad"><%= sAd %></div>
<div class="listnav"><a href="http://<%= sWebDomain.Trim() %>/"><%= sWebName %></a> &gt; <%= sWebTitle %></div>
<div class="item"><label>分类：</label><ul class="sortul"><%= sMSort %></ul><div class="clear"></div></div>
<%= sSSort %>
<div class="item"><label>地区：</label><ul class="sortul"><%= sAddressSort %></ul><div class="clear"></div></div>
<div class="item"><label>价格：</label>
<form id="moneyform" onsubmit="return gomoney()"><input type="text" name="m1" value="<%= m1 %>" size="6" /> - <input type="text" name="m2" value="<%= m2 %>" size="6" /> 元 <input type="submit" value="确定" /></form></div>
<div class="item"><label>显示：</label><ul class="sortul"><%= sDisplayTypeSort %></ul><div class="clear"></div></div>
<div id="pagelist1" class="pagelist" runat="server"></div>
<div id="messlist" class="messlist" runat="server"></div>
<div id="pagelist" class="pagelist" runat="server"></div>
<div class="ad"><%= sAd9 %></div>
<uc:foot ID="foot" runat="server" />
</body>
</html>
