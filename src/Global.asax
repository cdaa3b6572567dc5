<%@ Application Codebehind="Global.asax.cs" Inherits="FineUIPro.Web.Global" Language="C#" %>
