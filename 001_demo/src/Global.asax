<%@ Application Codebehind="Global.asax.cs" Inherits="demo.Global" Language="C#" %>
