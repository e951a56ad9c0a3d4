<%@ Page Language="C#" Inherits="vallatro_action" %>
