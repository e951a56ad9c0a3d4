<%@ Page Language="C#" Inherits="user_action" %>
<script type="text/javascript" language="javascript">
<% if (alertStr != "") { %>alert("<%= alertStr %>")
<% } %><% if (replaceStr != "") { %>window.location.replace("<%= replaceStr %>")
<% } %></script>
