<%@ Application Inherits="Solrifen.WEB.Demo.global_asax" Language="C#" %>
