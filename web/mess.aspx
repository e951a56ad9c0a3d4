<%@ Page Language="C#" Inherits="mess" %>
