<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PerformanceInquiry.aspx.cs" Inherits="FineUIPro.Web.Welder.PerformanceInquiry" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>焊工业绩查询</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="焊工业绩" ShowHeader="false" ShowBorder="true" DataKeyNames="WED_ID" DataIDField="WED_ID"
                    AllowSorting="true" SortField="WED_Code" SortDirection="ASC" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpProjectIdS" Label="项目" LabelWidth="50px" Width="300px" EnableMultiSelect="true" AutoPostBack="true" OnSelectedIndexChanged="DropDownList_SelectedIndexChanged" runat="server" />
                                <f:DropDownList ID="drpInstallation" Label="装置" LabelWidth="50px" Width="220px" AutoPostBack="true" OnSelectedIndexChanged="DropDownList_SelectedIndexChanged" runat="server" />
                                <f:DropDownList ID="drpUnitS" Label="单位" LabelWidth="50px" Width="250px" AutoPostBack="true" OnSelectedIndexChanged="DropDownList_SelectedIndexChanged" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                            </Items>
                        </f:Toolbar>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpWED_IDS" Label="焊工" LabelWidth="50px" Width="220px" EnableEdit="true" AutoPostBack="true" OnSelectedIndexChanged="DropDownList_SelectedIndexChanged" runat="server" />
                                <f:DatePicker ID="txtStartDate" Label="焊接日期" LabelWidth="80px" Width="200px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                <f:DatePicker ID="txtEndDate" Label="至" LabelWidth="30px" Width="150px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField HeaderText="序号" />
                        <f:RenderField ColumnID="WED_Code" DataField="WED_Code" SortField="WED_Code" HeaderText="焊工代号" Width="100px" />
                        <f:RenderField ColumnID="WED_Name" DataField="WED_Name" SortField="WED_Name" HeaderText="焊工姓名" Width="100px" />
                        <f:RenderField ColumnID="UnitName" DataField="UnitName" HeaderText="单位" Width="200px" />
                        <f:RenderField ColumnID="JointNum" DataField="JointNum" SortField="JointNum" HeaderText="焊口数" Width="80px" />
                        <f:RenderField ColumnID="DoneDin" DataField="DoneDin" SortField="DoneDin" HeaderText="达因数" Width="80px" />
                        <f:RenderField ColumnID="FilmNum" DataField="FilmNum" SortField="FilmNum" HeaderText="拍片数" Width="80px" />
                        <f:RenderField ColumnID="PassFilmNum" DataField="PassFilmNum" SortField="PassFilmNum" HeaderText="合格片数" ExpandUnusedSpace="true" />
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
