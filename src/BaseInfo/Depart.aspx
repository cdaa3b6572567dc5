<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Depart.aspx.cs" Inherits="FineUIPro.Web.BaseInfo.Depart" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Department</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Grid1" runat="server" />
        <f:Grid ID="Grid1" runat="server" Title="Department" ShowHeader="true" ShowBorder="true"
            DataKeyNames="DepartId" DataIDField="DepartId">
            <Columns>
                <f:RowNumberField />
                <f:RenderField ColumnID="DepartCode" DataField="DepartCode" HeaderText="BU.Code" Width="120px" />
                <f:RenderField ColumnID="DepartName" DataField="DepartName" HeaderText="BU.Name" Width="220px" />
                <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" ExpandUnusedSpace="true" />
            </Columns>
        </f:Grid>
    </form>
</body>
</html>
