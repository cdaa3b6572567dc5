<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OrganizationParticular.aspx.cs" Inherits="FineUIPro.Web.common.BaseInfo.OrganizationParticular" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>单位组织</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Grid1" runat="server" />
        <f:Grid ID="Grid1" runat="server" Title="单位组织" ShowHeader="true" ShowBorder="true" DataKeyNames="UnitId" DataIDField="UnitId">
            <Columns>
                <f:RowNumberField />
                <f:RenderField ColumnID="UnitCode" DataField="UnitCode" HeaderText="单位代码" Width="100px" />
                <f:RenderField ColumnID="UnitName" DataField="UnitName" HeaderText="单位名称" Width="200px" />
                <f:RenderField ColumnID="Corporate" DataField="Corporate" HeaderText="法人代表" Width="100px" />
                <f:RenderField ColumnID="Telephone" DataField="Telephone" HeaderText="电话" Width="120px" />
                <f:RenderField ColumnID="Address" DataField="Address" HeaderText="地址" ExpandUnusedSpace="true" />
            </Columns>
        </f:Grid>
    </form>
</body>
</html>
