<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ssocallback.aspx.cs" Inherits="FineUIPro.Web.ssocallback" %>
