<%@ Application Codebehind="Global.asax.cs" Inherits="SolraTo.WebApiApplication" Language="C#" %>
