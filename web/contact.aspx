<%@ Page Language="C#" Inherits="contact" %>
