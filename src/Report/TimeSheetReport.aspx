<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TimeSheetReport.aspx.cs" Inherits="FineUIPro.Web.Report.TimeSheetReport" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Time Sheet Report</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                    <Items>
                        <f:DatePicker ID="txtMonth" DateFormatString="yyyyMM" EmptyText="Month" Width="130px" AutoPostBack="true" OnTextChanged="txtMonth_TextChanged" runat="server" />
                        <f:DropDownList ID="drpWorkCenter" Label="WorkCenter" LabelWidth="90px" Width="240px" AutoPostBack="true" OnSelectedIndexChanged="DropDownList_SelectedIndexChanged" runat="server" />
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnExport" Text="Export" Icon="FolderUp" Hidden="true" OnClick="btnExport_Click" runat="server" />
                        <f:Button ID="btnSelectColumns" Text="Select Columns" Icon="Table" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Items>
                <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" EnableColumnLines="true" AllowSorting="true" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange">
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="Months" DataField="Months" SortField="Months" HeaderText="Month" Width="120px" />
                        <f:RenderField ColumnID="UserName" DataField="UserName" SortField="UserName" HeaderText="Name" Width="120px" />
                        <f:RenderField ColumnID="WorkCtr" DataField="WorkCtr" SortField="WorkCtr" HeaderText="Work Center" Width="120px" />
                        <f:RenderField ColumnID="Account" DataField="Account" SortField="Account" HeaderText="Account" Width="120px" />
                        <f:RenderField ColumnID="JobTitle" DataField="JobTitle" SortField="JobTitle" HeaderText="Job Title" Width="120px" />
                        <f:RenderField ColumnID="Type" DataField="Type" SortField="Type" HeaderText="Type" Width="120px" />
                        <f:RenderField ColumnID="Op" DataField="Op" SortField="Op" HeaderText="Op" Width="120px" />
                        <f:RenderField ColumnID="SubOp" DataField="SubOp" SortField="SubOp" HeaderText="Sub Op" Width="120px" />
                        <f:RenderField ColumnID="PlanedHours" DataField="PlanedHours" SortField="PlanedHours" HeaderText="Planned" Width="120px" />
                        <f:RenderField ColumnID="Hours" DataField="Hours" SortField="Hours" HeaderText="Hours" Width="120px" />
                    </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                        <f:ToolbarText ID="ToolbarText1" runat="server" Text="Records per page:" />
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
        <f:Window ID="Window1" Title="Select columns" Hidden="true" EnableIFrame="true" Target="Parent" IsModal="true" Width="600px" Height="450px" OnClose="Window1_Close" runat="server" />
    </form>
</body>
</html>
