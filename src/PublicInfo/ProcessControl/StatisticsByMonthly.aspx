<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StatisticsByMonthly.aspx.cs" Inherits="FineUIPro.Web.PublicInfo.ProcessControl.StatisticsByMonthly" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>焊接质量月统计</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="焊接质量月统计" ShowHeader="true" ShowBorder="true" DataKeyNames="Id" DataIDField="Id"
                    AllowSorting="true" SortField="Months" SortDirection="ASC" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpProjectType" runat="server" Label="项目类型" LabelWidth="80px" Width="220px" AutoPostBack="true" OnSelectedIndexChanged="drpProjectType_SelectedIndexChanged" />
                                <f:TextBox ID="txtProjectShort" runat="server" Label="项目简称" LabelWidth="80px" Width="200px" />
                                <f:DropDownList ID="drpProjectId" runat="server" Label="项目" LabelWidth="50px" Width="260px">
                                    <f:ListItem Text="- 请选择 -" Value="null" />
                                </f:DropDownList>
                                <f:DatePicker ID="txtYear" runat="server" Label="年份" LabelWidth="50px" Width="140px" DateFormatString="yyyy" EmptyText="yyyy" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="BtnAnalyse" Text="统计" Icon="ChartBar" OnClick="BtnAnalyse_Click" runat="server" />
                                <f:Button ID="btnOut" Text="导出" Icon="FolderUp" OnClick="btnOut_Click" EnableAjax="false" DisableControlBeforePostBack="false" runat="server" />
                            </Items>
                        </f:Toolbar>
                        <f:Toolbar ID="Toolbar2" Position="Bottom" runat="server">
                            <Items>
                                <f:Label ID="Label1" runat="server" Text="说明：1. 焊接口数、焊接达因按焊接日报的焊接日期所在月份统计；" />
                            </Items>
                        </f:Toolbar>
                        <f:Toolbar ID="Toolbar3" Position="Bottom" runat="server">
                            <Items>
                                <f:Label ID="label2" runat="server" Text="2. 检测片数、合格片数为这些焊口的检测结果；" />
                            </Items>
                        </f:Toolbar>
                        <f:Toolbar ID="Toolbar4" Position="Bottom" runat="server">
                            <Items>
                                <f:Label ID="label3" runat="server" Text="3. 一次合格率 = 合格片数 / 检测片数 × 100%；" />
                            </Items>
                        </f:Toolbar>
                        <f:Toolbar ID="Toolbar5" Position="Bottom" runat="server">
                            <Items>
                                <f:Label ID="label4" runat="server" Text="4. 不选项目类型、项目、年份时统计全部；" />
                            </Items>
                        </f:Toolbar>
                        <f:Toolbar ID="Toolbar6" Position="Bottom" runat="server">
                            <Items>
                                <f:Label ID="label5" runat="server" Text="5. 项目简称按包含查询。" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" SortField="ProjectCode" HeaderText="项目号" Width="120px" />
                        <f:RenderField ColumnID="ProjectName" DataField="ProjectName" SortField="ProjectName" HeaderText="项目名称" Width="200px" />
                        <f:RenderField ColumnID="Months" DataField="Months" SortField="Months" HeaderText="月份" Width="90px" />
                        <f:GroupField HeaderText="焊接">
                            <Columns>
                                <f:RenderField ColumnID="WeldJointNum" DataField="WeldJointNum" SortField="WeldJointNum" HeaderText="焊接口数" Width="100px" />
                                <f:RenderField ColumnID="TotalSize" DataField="TotalSize" SortField="TotalSize" HeaderText="焊接达因" Width="100px" />
                            </Columns>
                        </f:GroupField>
                        <f:GroupField HeaderText="检测">
                            <Columns>
                                <f:RenderField ColumnID="TotalFilm" DataField="TotalFilm" SortField="TotalFilm" HeaderText="检测片数" Width="100px" />
                                <f:RenderField ColumnID="PassFilm" DataField="PassFilm" SortField="PassFilm" HeaderText="合格片数" Width="100px" />
                                <f:RenderField ColumnID="PassRate" DataField="PassRate" SortField="PassRate" HeaderText="一次合格率(%)" ExpandUnusedSpace="true" />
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
