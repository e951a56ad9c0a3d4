<%@ Page Language="C#" Inherits="inc_validate" %>
