<%@ WebHandler Language="C#" Class="FineUIPro.Web.common.MainHandler" %>
