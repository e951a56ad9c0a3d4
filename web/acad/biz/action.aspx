<%@ Page Language="C#" Inherits="acad_biz_action" %>
