<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StatisticsByUnit.aspx.cs" Inherits="FineUIPro.Web.PublicInfo.ProcessControl.StatisticsByUnit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>单位统计</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="单位统计" ShowHeader="true" ShowBorder="true" DataKeyNames="UnitId" DataIDField="UnitId"
                    AllowSorting="true" SortField="UnitName" SortDirection="ASC" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpProjectTypeId" runat="server" Label="项目类型" LabelWidth="80px" Width="220px" />
                                <f:DatePicker ID="txtStartDate" runat="server" Label="日期" LabelWidth="50px" Width="180px" />
                                <f:Label ID="lblTo" runat="server" Text="至" />
                                <f:DatePicker ID="txtEndDate" runat="server" Width="130px" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="BtnAnalyse" Text="统计" Icon="ChartBar" OnClick="BtnAnalyse_Click" runat="server" />
                                <f:Button ID="btnOut" Text="导出" Icon="FolderUp" OnClick="btnOut_Click" EnableAjax="false" DisableControlBeforePostBack="false" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="UnitName" DataField="UnitName" SortField="UnitName" HeaderText="单位" Width="220px" />
                        <f:GroupField HeaderText="焊接达因 (Welding DI)">
                            <Columns>
                                <f:RenderField ColumnID="BStartDate" DataField="SizeToStart" SortField="SizeToStart" HeaderText="To End of()" Width="160px" />
                                <f:RenderField ColumnID="BEndDate" DataField="SizeToEnd" SortField="SizeToEnd" HeaderText="To End of()" Width="160px" />
                            </Columns>
                        </f:GroupField>
                        <f:GroupField HeaderText="一次合格率(%)">
                            <Columns>
                                <f:RenderField ColumnID="GFStartDate" DataField="PassRateToStart" SortField="PassRateToStart" HeaderText="截止（）" Width="160px" />
                                <f:RenderField ColumnID="GFEndDate" DataField="PassRateToEnd" SortField="PassRateToEnd" HeaderText="截止（）" ExpandUnusedSpace="true" />
                            </Columns>
                        </f:GroupField>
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
