<%@ Page Language="C#" Inherits="acad_action" %>
