<%@ Application Inherits="MvcApplication3.MvcApplication" Language="C#" %>
