<%@ Application Codebehind="Global.asax.cs" Inherits="Brownie.MvcApplication" Language="C#" %>
