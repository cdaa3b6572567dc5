<%@ WebService Language="C#" CodeBehind="MyWebService.asmx.cs" Class="FineUIPro.Web.MyWebService" %>
