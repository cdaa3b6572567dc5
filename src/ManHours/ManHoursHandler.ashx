<%@ WebHandler Language="C#" CodeBehind="ManHoursHandler.ashx.cs" Class="FineUIPro.Web.ManHours.ManHoursHandler" %>
