<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CostReport.aspx.cs" Inherits="FineUIPro.Web.EditorManage.CostReport" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Cost Report</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px" Layout="Fit">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="Cost Report" ShowHeader="false" ShowBorder="true"
                    DataKeyNames="CostReportId" DataIDField="CostReportId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                    EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick" AllowSorting="true" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="20" OnPageIndexChange="Grid1_PageIndexChange">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:DatePicker ID="txtMonthlyS" Label="Month" LabelWidth="60px" Width="200px" DateFormatString="yyyy-MM" runat="server" />
                                <f:TextBox ID="txtJobNO" EmptyText="Job No" Width="140px" runat="server" />
                                <f:Button ID="btnSearch" Text="Search" Icon="SystemSearch" OnClick="btnSearch_Click" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnEdit" Text="Edit" Icon="Pencil" OnClick="btnEdit_Click" runat="server" />
                                <f:Button ID="btnDelete" Text="Delete" Icon="Delete" ConfirmText="Are you sure you want to delete the selected rows?" OnClick="btnDelete_Click" runat="server" />
                                <f:Button ID="btnImport" Text="Import" Icon="PageExcel" Hidden="true" OnClick="btnImport_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RenderField ColumnID="ProjectControl_JobNo" DataField="ProjectControl_JobNo" SortField="ProjectControl_JobNo" HeaderText="Job No" Width="120px" />
                        <f:RenderField ColumnID="ProjectControl_JobType" DataField="ProjectControl_JobType" HeaderText="Job Type" Width="110px" />
                        <f:RenderField ColumnID="Monthly" DataField="Monthly" SortField="Monthly" HeaderText="Month" Width="90px" />
                        <f:RenderField ColumnID="OrginalBudget" DataField="OrginalBudget" HeaderText="Orginal Budget" Width="120px" />
                        <f:RenderField ColumnID="ChangedBudget" DataField="ChangedBudget" HeaderText="Changed Budget" Width="120px" />
                        <f:RenderField ColumnID="ActualCost" DataField="ActualCost" HeaderText="Actual Cost" Width="120px" />
                        <f:RenderField ColumnID="CommittedPRPO" DataField="CommittedPRPO" HeaderText="Committed PR/PO" Width="120px" />
                        <f:RenderField ColumnID="CommittedSSRs" DataField="CommittedSSRs" HeaderText="Committed SSRs" Width="120px" />
                        <f:RenderField ColumnID="CostToComplete" DataField="CostToComplete" HeaderText="Cost to Complete" Width="120px" />
                    </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                        <f:ToolbarText ID="ToolbarText1" runat="server" Text="Records per page:" />
                        <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                            <f:ListItem Text="10" Value="10" />
                            <f:ListItem Text="15" Value="15" />
                            <f:ListItem Text="20" Value="20" Selected="true" />
                            <f:ListItem Text="50" Value="50" />
                        </f:DropDownList>
                    </PageItems>
                </f:Grid>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="Cost Report" Hidden="true" EnableIFrame="true" OnClose="Window1_Close" CloseAction="HidePostBack" runat="server" IsModal="true" Width="700px" Height="520px" />
        <f:Window ID="Window2" Title="Import" Hidden="true" EnableIFrame="true" OnClose="Window1_Close" CloseAction="HidePostBack" runat="server" IsModal="true" Width="600px" Height="300px" />
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="Edit" Icon="Pencil" EnablePostBack="true" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete" Text="Delete" Icon="Delete" EnablePostBack="true" OnClick="btnMenuDelete_Click" runat="server" />
            </Items>
        </f:Menu>
        <asp:Label ID="Label1" runat="server" />
    </form>
</body>
</html>
