<%@ Page Language="C#" Inherits="qth8ajax" %>
