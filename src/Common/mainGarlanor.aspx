<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="mainGarlanor.aspx.cs" Inherits="FineUIPro.Web.common.mainGarlanor" %>

<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>项目</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel2" runat="server" />
        <f:Panel ID="Panel2" runat="server" ShowBorder="false" ShowHeader="false" Layout="Region">
            <Items>
                <f:Panel ID="Panel1" runat="server" RegionPosition="Center" ShowBorder="false" ShowHeader="false" Layout="Fit">
                    <Items>
                        <f:Panel ID="Panel3" runat="server" Title="项目" Layout="Fit">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar2" runat="server" Position="Top">
                                    <Items>
                                        <f:TextBox ID="txtProjectCode" runat="server" Label="项目号" LabelWidth="70px" EmptyText="按项目号查询" />
                                        <f:TextBox ID="txtProjectName" runat="server" Label="项目名称" LabelWidth="80px" EmptyText="按项目名称查询" />
                                        <f:Button ID="btnSelect" runat="server" Text="查询" Icon="SystemSearch" OnClick="btnSelect_Click" />
                                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Items>
                                <f:Grid ID="GridProject" runat="server" ShowHeader="false" ShowBorder="false" DataKeyNames="ProjectId"
                                    AllowPaging="true" IsDatabasePaging="true" PageSize="10"
                                    OnPageIndexChange="GridProject_PageIndexChange" OnRowCommand="GridProject_RowCommand">
                                    <Columns>
                                        <f:RowNumberField EnablePagingNumber="true" />
                                        <f:LinkButtonField HeaderText="项目号" DataTextField="ProjectCode" CommandName="project" Width="150px" />
                                        <f:LinkButtonField HeaderText="项目名称" DataTextField="ProjectName" CommandName="project" ExpandUnusedSpace="true" />
                                    </Columns>
                                    <PageItems>
                                        <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                                        <f:ToolbarText ID="ToolbarText1" runat="server" Text="每页记录数：" />
                                        <f:DropDownList ID="ddlPageSize" runat="server" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged">
                                            <f:ListItem Text="10" Value="10" />
                                            <f:ListItem Text="15" Value="15" />
                                            <f:ListItem Text="20" Value="20" />
                                            <f:ListItem Text="25" Value="25" />
                                        </f:DropDownList>
                                    </PageItems>
                                </f:Grid>
                            </Items>
                        </f:Panel>
                    </Items>
                </f:Panel>
                <f:Panel ID="Panel4" runat="server" RegionPosition="Bottom" Height="360px" ShowBorder="false" ShowHeader="false" Layout="VBox">
                    <Items>
                        <f:Panel ID="Panel5" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit">
                            <Items>
                                <f:Panel ID="Panel7" runat="server" Title="检测报告编辑提示及反馈" Layout="Fit">
                                    <Items>
                                        <f:Grid ID="GridBatch" runat="server" ShowHeader="false" ShowBorder="false" DataKeyNames="BatchId"
                                            AllowSorting="true" OnSort="GridBatch_Sort">
                                            <Toolbars>
                                                <f:Toolbar ID="Toolbar1" runat="server" Position="Top">
                                                    <Items>
                                                        <f:DropDownList ID="drpProject" runat="server" Label="项目" LabelWidth="50px" Width="300px" />
                                                        <f:CheckBox ID="cbIsReportFeedback" runat="server" Text="已反馈" />
                                                        <f:Button ID="btnSelect2" runat="server" Text="查询" Icon="SystemSearch" OnClick="btnSelect2_Click" />
                                                        <f:Button ID="btnOut" runat="server" Text="导出" Icon="FolderUp" EnableAjax="false" DisableControlBeforePostBack="false" OnClick="btnOut_Click" />
                                                        <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                                                    </Items>
                                                </f:Toolbar>
                                            </Toolbars>
                                            <Columns>
                                                <f:RowNumberField />
                                                <f:BoundField DataField="ProjectCode" HeaderText="项目号" SortField="ProjectCode" Width="120px" />
                                                <f:BoundField DataField="BatchCode" HeaderText="批号" SortField="BatchCode" Width="160px" />
                                                <f:BoundField DataField="JOTY_Name" HeaderText="焊缝类型" Width="100px" />
                                                <f:BoundField DataField="NDTR_Name" HeaderText="检测比例" Width="100px" />
                                                <f:BoundField DataField="SubmitAskDate" HeaderText="提交日期" DataFormatString="{0:yyyy-MM-dd}" Width="100px" />
                                                <f:BoundField ColumnID="AskCompleteDate" DataField="AskCompleteDate" HeaderText="要求完成日期" SortField="AskCompleteDate" DataFormatString="{0:yyyy-MM-dd}" Width="110px" />
                                                <f:BoundField DataField="ReportFeedback" HeaderText="报告反馈" ExpandUnusedSpace="true" />
                                            </Columns>
                                        </f:Grid>
                                    </Items>
                                </f:Panel>
                            </Items>
                        </f:Panel>
                        <f:Panel ID="Panel8" runat="server" ShowHeader="false" BodyPadding="5">
                            <Items>
                                <f:Label ID="Label5" runat="server" Text="" />
                            </Items>
                        </f:Panel>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" runat="server" Hidden="true" IsModal="true" EnableIFrame="true" Width="900px" Height="500px" Title="查看" OnClose="Window1_Close" />
    </form>
</body>
</html>
