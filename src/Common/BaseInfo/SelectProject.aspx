<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SelectProject.aspx.cs" Inherits="FineUIPro.Web.common.BaseInfo.SelectProject" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>选择项目</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="选择项目（双击选中）" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="ProjectId" DataIDField="ProjectId"
                    AllowSorting="true" SortField="ProjectCode" SortDirection="ASC" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                    EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtProjectCode" Label="项目编号" LabelWidth="70px" runat="server" />
                                <f:TextBox ID="txtProjectName" Label="项目名称" LabelWidth="70px" runat="server" />
                                <f:Button ID="btnQuery" Text="查询" Icon="SystemSearch" OnClick="btnQuery_Click" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" SortField="ProjectCode" HeaderText="项目编号" Width="120px" />
                        <f:RenderField ColumnID="ProjectName" DataField="ProjectName" SortField="ProjectName" HeaderText="项目名称" Width="240px" />
                        <f:RenderField ColumnID="ProjectTypeName" DataField="ProjectTypeName" HeaderText="项目类型" Width="120px" />
                        <f:RenderField ColumnID="StartDate" DataField="StartDate" HeaderText="开工日期" Renderer="Date" RendererArgument="yyyy-MM-dd" ExpandUnusedSpace="true" />
                    </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                        <f:ToolbarText ID="ToolbarText1" runat="server" Text="每页记录数：" />
                        <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                            <f:ListItem Text="10" Value="10" />
                            <f:ListItem Text="15" Value="15" />
                            <f:ListItem Text="20" Value="20" />
                            <f:ListItem Text="50" Value="50" />
                        </f:DropDownList>
                    </PageItems>
                </f:Grid>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
