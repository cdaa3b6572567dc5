<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WelderRank.aspx.cs" Inherits="FineUIPro.Web.PublicInfo.ProcessControl.WelderRank" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>焊工排名</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="焊工排名" ShowHeader="true" ShowBorder="true" DataKeyNames="WelderId" DataIDField="WelderId"
                    AllowSorting="true" SortField="PassRate" SortDirection="DESC" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpProjectTypeId" runat="server" Label="项目类型" LabelWidth="80px" Width="220px" AutoPostBack="true" OnSelectedIndexChanged="drpProjectType_OnSelectedIndexChanged" />
                                <f:DropDownList ID="drpProject" runat="server" Label="项目" LabelWidth="50px" Width="260px" />
                                <f:DatePicker ID="txtStartDate" runat="server" Label="日期" LabelWidth="50px" Width="180px" />
                                <f:DatePicker ID="txtEndDate" runat="server" Label="至" LabelWidth="30px" Width="160px" />
                                <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                                <f:Button ID="BtnAnalyse" Text="统计" Icon="ChartBar" OnClick="BtnAnalyse_Click" runat="server" />
                                <f:Button ID="btnOut" Text="导出" Icon="FolderUp" OnClick="btnOut_Click" EnableAjax="false" DisableControlBeforePostBack="false" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:TemplateField ColumnID="tfNumber" HeaderText="名次" Width="60px">
                            <ItemTemplate>
                                <asp:Label ID="labNumber" runat="server" Text='<%# Grid1.PageIndex * Grid1.PageSize + Container.DataItemIndex + 1 %>'></asp:Label>
                            </ItemTemplate>
                        </f:TemplateField>
                        <f:RenderField ColumnID="WelderCode" DataField="WelderCode" SortField="WelderCode" HeaderText="焊工号" Width="100px" />
                        <f:RenderField ColumnID="WelderName" DataField="WelderName" SortField="WelderName" HeaderText="焊工姓名" Width="120px" />
                        <f:RenderField ColumnID="WeldJointNum" DataField="WeldJointNum" SortField="WeldJointNum" HeaderText="焊接口数" Width="100px" />
                        <f:RenderField ColumnID="TotalSize" DataField="TotalSize" SortField="TotalSize" HeaderText="焊接达因" Width="100px" />
                        <f:RenderField ColumnID="TotalFilm" DataField="TotalFilm" SortField="TotalFilm" HeaderText="检测片数" Width="100px" />
                        <f:RenderField ColumnID="PassFilm" DataField="PassFilm" SortField="PassFilm" HeaderText="合格片数" Width="100px" />
                        <f:RenderField ColumnID="PassRate" DataField="PassRate" SortField="PassRate" HeaderText="一次合格率(%)" ExpandUnusedSpace="true" />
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
