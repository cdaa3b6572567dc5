<%@ WebHandler Language="C#" CodeBehind="ManHoursStatisticsHandler.ashx.cs" Class="FineUIPro.Web.ManHours.ManHoursStatisticsHandler" %>
