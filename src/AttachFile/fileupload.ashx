<%@ WebHandler Language="C#" CodeBehind="fileupload.ashx.cs" Class="FineUIPro.Web.AttachFile.fileupload" %>
