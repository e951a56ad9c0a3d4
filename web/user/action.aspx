<%@ Page Language="C#" Inherits="user_action" %>
