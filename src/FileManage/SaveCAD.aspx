<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SaveCAD.aspx.cs" Inherits="FineUIPro.Web.FileManage.SaveCAD" %>
