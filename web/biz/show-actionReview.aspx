<%@ Page Language="C#" Inherits="biz_show_actionReview" %>
