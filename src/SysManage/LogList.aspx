<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LogList.aspx.cs" Inherits="FineUIPro.Web.SysManage.LogList" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>Log</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="Log" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="LogId" DataIDField="LogId"
                    AllowSorting="true" SortField="OperationTime" SortDirection="DESC" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="20" OnPageIndexChange="Grid1_PageIndexChange"
                    OnFilterChange="Grid1_FilterChange">
                    <Columns>
                        <f:RowNumberField EnablePagingNumber="true" />
                        <f:RenderField ColumnID="OperationTime" DataField="OperationTime" SortField="OperationTime" HeaderText="Time" Width="150px" Renderer="Date" RendererArgument="yyyy-MM-dd HH:mm:ss" FieldType="Date" />
                        <f:RenderField ColumnID="UserName" DataField="UserName" SortField="UserName" HeaderText="User" Width="120px" />
                        <f:RenderField ColumnID="OperationLog" DataField="OperationLog" HeaderText="Operation" ExpandUnusedSpace="true" />
                        <f:RenderField ColumnID="Ip" DataField="Ip" HeaderText="IP" Width="110px" />
                        <f:RenderField ColumnID="HostName" DataField="HostName" HeaderText="Host" Width="130px" />
                    </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                        <f:ToolbarText ID="ToolbarText1" runat="server" Text="Records per page:" />
                        <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                            <f:ListItem Text="10" Value="10" />
                            <f:ListItem Text="20" Value="20" Selected="true" />
                            <f:ListItem Text="50" Value="50" />
                            <f:ListItem Text="100" Value="100" />
                        </f:DropDownList>
                    </PageItems>
                </f:Grid>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
