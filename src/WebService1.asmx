<%@ WebService Language="C#" CodeBehind="WebService1.asmx.cs" Class="FineUIPro.Web.WebService1" %>
