<%@ Page Language="C#" Inherits="about" %>
