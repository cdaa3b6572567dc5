<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LessonsLearnedEditorList.aspx.cs" Inherits="FineUIPro.Web.EditorManage.LessonsLearnedEditorList" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>LessonsLearned Editor</title>
</head>
<body>
<form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" AutoSizePanelID="Panel1" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true">
            <Items>
                <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" DataKeyNames="LessonsLearnedId" DataIDField="LessonsLearnedId" AllowPaging="true" IsDatabasePaging="true" PageSize="20" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" OnSort="Grid1_Sort" EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:Button ID="btnNew" runat="server" Text="New" Hidden="true" />
                                <f:Button ID="btnEdit" runat="server" Text="Edit" Hidden="true" OnClick="btnEdit_Click" />
                                <f:Button ID="btnDelete" runat="server" Text="Delete" Hidden="true" OnClick="btnDelete_Click" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RenderField ColumnID="Id" DataField="Id" SortField="Id" HeaderText="Id" Width="120px" />
                        <f:RenderField ColumnID="JobNo" DataField="JobNo" SortField="JobNo" HeaderText="Job No" Width="120px" />
                        <f:RenderField ColumnID="PostBy" DataField="PostBy" SortField="PostBy" HeaderText="Post By" Width="120px" />
                        <f:RenderField ColumnID="EntryDate" DataField="EntryDate" SortField="EntryDate" HeaderText="Entry Date" Width="120px" />
                        <f:RenderField ColumnID="AppliedDiscip" DataField="AppliedDiscip" SortField="AppliedDiscip" HeaderText="Applied Discip" Width="120px" />
                        <f:RenderField ColumnID="Stage" DataField="Stage" SortField="Stage" HeaderText="Stage" Width="120px" />
                        <f:RenderField ColumnID="Keyword" DataField="Keyword" SortField="Keyword" HeaderText="Keyword" Width="120px" />
                        <f:RenderField ColumnID="Description" DataField="Description" SortField="Description" HeaderText="Description" Width="120px" />
                        <f:RenderField ColumnID="RootCause" DataField="RootCause" SortField="RootCause" HeaderText="Root Cause" Width="120px" />
                        <f:RenderField ColumnID="LessonLearned" DataField="LessonLearned" SortField="LessonLearned" HeaderText="Lesson Learned" Width="120px" />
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
        <f:Window ID="Window1" runat="server" Title="LessonsLearned Editor" Hidden="true" EnableIFrame="true" EnableMaximize="true" IsModal="true" Width="1000px" Height="560px" CloseAction="HidePostBack" OnClose="Window1_Close" />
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
