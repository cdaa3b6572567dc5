<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LogList.aspx.cs" Inherits="FineUIPro.Web.common.SysManage.LogList" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>系统日志</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="系统日志" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="LogId" DataIDField="LogId"
                    AllowSorting="true" SortField="OperationTime" SortDirection="DESC" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="20" OnPageIndexChange="Grid1_PageIndexChange"
                    AllowFilters="true" OnFilterChange="Grid1_FilterChange">
                    <Columns>
                        <f:RowNumberField EnablePagingNumber="true" />
                        <f:RenderField ColumnID="OperationTime" DataField="OperationTime" SortField="OperationTime" HeaderText="操作时间" Width="150px" RendererArgument="yyyy-MM-dd HH:mm:ss" FieldType="Date" Renderer="Date" />
                        <f:RenderField ColumnID="UserName" DataField="UserName" SortField="UserName" HeaderText="操作人" Width="120px" EnableFilter="true" />
                        <f:RenderField ColumnID="SystemName" DataField="SystemName" SortField="SystemName" HeaderText="系统" Width="130px" EnableFilter="true" />
                        <f:RenderField ColumnID="ProjectName" DataField="ProjectName" SortField="ProjectName" HeaderText="项目" Width="160px" EnableFilter="true" />
                        <f:RenderField ColumnID="OperationLog" DataField="OperationLog" HeaderText="操作内容" ExpandUnusedSpace="true" />
                        <f:RenderField ColumnID="Ip" DataField="Ip" HeaderText="IP" Width="110px" />
                    </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                        <f:ToolbarText ID="ToolbarText1" runat="server" Text="每页记录数：" />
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
