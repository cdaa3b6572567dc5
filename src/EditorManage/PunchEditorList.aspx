<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PunchEditorList.aspx.cs" Inherits="FineUIPro.Web.EditorManage.PunchEditorList" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>Punch Editor</title>
</head>
<body>
<form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" AutoSizePanelID="Panel1" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true">
            <Items>
                <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" DataKeyNames="PunchId" DataIDField="PunchId" AllowPaging="true" IsDatabasePaging="true" PageSize="20" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" OnSort="Grid1_Sort" EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:Button ID="btnNew" runat="server" Text="New" Hidden="true" />
                                <f:Button ID="btnEdit" runat="server" Text="Edit" Hidden="true" OnClick="btnEdit_Click" />
                                <f:Button ID="btnDelete" runat="server" Text="Delete" Hidden="true" OnClick="btnDelete_Click" />
                            </Items>
                        </f:Toolbar>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpDiscipline" runat="server" Label="Discipline" />
                                <f:DropDownList ID="drpClass" runat="server" Label="Class" />
                                <f:TextBox ID="txtChecker" runat="server" Label="Checker" />
                                <f:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RenderField ColumnID="TagNo" DataField="TagNo" SortField="TagNo" HeaderText="Tag No" Width="120px" />
                        <f:RenderField ColumnID="ClassName" DataField="ClassName" SortField="ClassName" HeaderText="Class Name" Width="120px" />
                        <f:RenderField ColumnID="DisciplineName" DataField="DisciplineName" SortField="DisciplineName" HeaderText="Discipline Name" Width="120px" />
                        <f:RenderField ColumnID="Area" DataField="Area" SortField="Area" HeaderText="Area" Width="120px" />
                        <f:RenderField ColumnID="Description" DataField="Description" SortField="Description" HeaderText="Description" Width="120px" />
                        <f:RenderField ColumnID="ActionType" DataField="ActionType" SortField="ActionType" HeaderText="Action Type" Width="120px" />
                        <f:RenderField ColumnID="RespUnitPerson" DataField="RespUnitPerson" SortField="RespUnitPerson" HeaderText="Resp Unit Person" Width="120px" />
                        <f:RenderField ColumnID="BYC_Person" DataField="BYC_Person" SortField="BYC_Person" HeaderText="BYC Person" Width="120px" />
                        <f:RenderField ColumnID="InitiatedByName" DataField="InitiatedByName" SortField="InitiatedByName" HeaderText="Initiated By Name" Width="120px" />
                        <f:RenderField ColumnID="ResiedByName" DataField="ResiedByName" SortField="ResiedByName" HeaderText="Resied By Name" Width="120px" />
                        <f:RenderField ColumnID="PlanedFinishDate" DataField="PlanedFinishDate" SortField="PlanedFinishDate" HeaderText="Planed Finish Date" Width="120px" />
                        <f:RenderField ColumnID="CTECheckerName" DataField="CTECheckerName" SortField="CTECheckerName" HeaderText="CTEChecker Name" Width="120px" />
                        <f:RenderField ColumnID="CTECheckDate" DataField="CTECheckDate" SortField="CTECheckDate" HeaderText="CTECheck Date" Width="120px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" SortField="Remark" HeaderText="Remark" Width="120px" />
                    </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                        <f:ToolbarText ID="ToolbarText1" runat="server" Text="Records per page:" />
                        <f:DropDownList ID="ddlPageSize" runat="server" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged">
                            <f:ListItem Text="10" Value="10" />
                            <f:ListItem Text="15" Value="15" />
                            <f:ListItem Text="20" Value="20" Selected="true" />
                            <f:ListItem Text="50" Value="50" />
                        </f:DropDownList>
                    </PageItems>
                </f:Grid>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" runat="server" Title="Punch Editor" Hidden="true" EnableIFrame="true" EnableMaximize="true" IsModal="true" Width="1000px" Height="560px" CloseAction="HidePostBack" OnClose="Window1_Close" />
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" runat="server" Text="Edit" EnablePostBack="true" Hidden="true" OnClick="btnMenuEdit_Click" />
                <f:MenuButton ID="btnMenuDelete" runat="server" Text="Delete" EnablePostBack="true" Hidden="true" OnClick="btnMenuDelete_Click" />
                <f:MenuButton ID="btnMenuView" runat="server" Text="View" EnablePostBack="true" OnClick="btnMenuView_Click" />
            </Items>
        </f:Menu>
</form>
</body>
</html>
