<%@ Application Codebehind="Global.asax.cs" Inherits="BELVONIA.Api.WebApiApplication" Language="C#" %>
