<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="loginApi.aspx.cs" Inherits="FineUIPro.Web.loginApi" %>
