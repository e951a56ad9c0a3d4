<%@ Page Language="C#" Inherits="biz_index" %>
<%@ Register TagPrefix="uc" TagName="top" Src="/inc/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="foot" Src="/inc/foot.ascx" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title><%= sWebCity %><%= bizTitle %> - <%= sWebName %></title></head>
<body>
<uc:top ID="top" runat="server" />
<h2><%= bizTitle %></h2>
<div class="item"><label>分类：</label><ul class="sortul"><%= sMainSort %></ul></div>
<%= sSSort %>
<%= bizsortHtml %>
<div class="item"><label>区域：</label><ul class="sortul"><%= sAddressSort %></ul></div>
<div class="ad"><%= sAd %></div>
<div class="pageList" id="pageList1" runat="server"></div>
<div class="bizList" id="bizList" runat="server"></div>
<div class="pageList" id="pageList" runat="server"></div>
<div class="ad"><%= sAd2 %></div>
<uc:foot ID="foot" runat="server" />
</body>
</html>
