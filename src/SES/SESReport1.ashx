<%@ WebHandler Language="C#" CodeBehind="SESReport1.ashx.cs" Class="FineUIPro.Web.SES.SESReport1" %>
