<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SSR.aspx.cs" Inherits="FineUIPro.Web.SES.SSR" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>SSR</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="SSR" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="SSRId" DataIDField="SSRId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                    AllowSorting="true" OnSort="Grid1_Sort" OnFilterChange="Grid1_FilterChange" SortField="SES_No" SortDirection="DESC"
                    EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtSES_NO" runat="server" Label="SES No." LabelWidth="70px" Width="200px" AutoPostBack="true" OnTextChanged="Text_TextChanged" />
                                <f:DatePicker ID="reternDate" runat="server" Label="Return Date" LabelWidth="90px" Width="210px" DateFormatString="yyyy-MM-dd" AutoPostBack="true" OnTextChanged="Text_TextChanged" />
                                <f:DatePicker ID="txtInputDate" runat="server" Label="Entry Date" LabelWidth="80px" Width="200px" DateFormatString="yyyy-MM-dd" AutoPostBack="true" OnTextChanged="Text_TextChanged" />
                                <f:DropDownList ID="drpContractAdmin" runat="server" Label="Contract Admin" LabelWidth="110px" Width="260px" AutoPostBack="true" OnSelectedIndexChanged="Text_TextChanged" />
                                <f:DropDownList ID="drpStatus" runat="server" Label="Status" LabelWidth="60px" Width="200px" AutoPostBack="true" OnSelectedIndexChanged="Text_TextChanged">
                                    <f:ListItem Text="All" Value="0" Selected="true" />
                                    <f:ListItem Text="Returned" Value="Returned" />
                                    <f:ListItem Text="Not Returned" Value="Not Returned" />
                                </f:DropDownList>
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnNew" Text="Add" Icon="Add" Hidden="true" EnablePostBack="false" runat="server" />
                                <f:Button ID="btnEdit" Text="Modify" Icon="Pencil" Hidden="true" OnClick="btnEdit_Click" runat="server" />
                                <f:Button ID="btnDelete" Text="Delete" Icon="Delete" Hidden="true" OnClick="btnDelete_Click" runat="server" />
                                <f:Button ID="btnReturn" Text="Return" Icon="ArrowUndo" Hidden="true" OnClick="btnReturn_Click" runat="server" />
                                <f:Button ID="btnExport" Text="Export" Icon="FolderUp" EnableAjax="false" DisableControlBeforePostBack="false" OnClick="btnExport_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="SES_No" DataField="SES_No" SortField="SES_No" HeaderText="SES No." Width="110px" />
                        <f:RenderField ColumnID="WorkOrderOp" DataField="WorkOrderOp" SortField="WorkOrderOp" HeaderText="Work Order-Op" Width="120px" />
                        <f:RenderField ColumnID="NetworkOp" DataField="NetworkOp" SortField="NetworkOp" HeaderText="Network-Op" Width="120px" />
                        <f:RenderField ColumnID="RequisitionerName" DataField="RequisitionerName" SortField="RequisitionerName" HeaderText="Requisitioner" Width="110px" />
                        <f:RenderField ColumnID="DepartmentName" DataField="DepartmentName" SortField="DepartmentName" HeaderText="Department" Width="120px" />
                        <f:RenderField ColumnID="SubmmisionDate" DataField="SubmmisionDate" SortField="SubmmisionDate" HeaderText="Claim Sheet Receive" Width="130px" />
                        <f:RenderField ColumnID="ReturnDate" DataField="ReturnDate" SortField="ReturnDate" HeaderText="Return Date" Width="140px" />
                        <f:RenderField ColumnID="CompletionDate" DataField="CompletionDate" SortField="CompletionDate" HeaderText="Completion Date" Width="110px" />
                        <f:RenderField ColumnID="ContractNo" DataField="ContractNo" SortField="ContractNo" HeaderText="Contract No." Width="110px" />
                        <f:RenderField ColumnID="Address" DataField="Address" SortField="Address" HeaderText="Address" Width="120px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" SortField="Remark" HeaderText="Remark" Width="150px" />
                        <f:RenderField ColumnID="InputDate" DataField="InputDate" SortField="InputDate" HeaderText="Entry Date" Width="140px" />
                        <f:RenderField ColumnID="NotRetrunDuration" DataField="NotRetrunDuration" SortField="NotRetrunDuration" HeaderText="Not Return Days" Width="110px" />
                        <f:RenderField ColumnID="ContractAdmin" DataField="ContractAdmin" SortField="ContractAdmin" HeaderText="Contract Admin" Width="110px" />
                        <f:RenderField ColumnID="ReturnStatus" DataField="ReturnStatus" SortField="ReturnStatus" HeaderText="Status" Width="100px" />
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
        <f:Window ID="Window1" Title="SSR" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" IsModal="true"
            CloseAction="HidePostBack" Width="900px" Height="520px">
        </f:Window>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="Modify" Icon="Pencil" Hidden="true" EnablePostBack="true" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuView" Text="View" Icon="Find" EnablePostBack="true" OnClick="btnMenuView_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete" Text="Delete" Icon="Delete" Hidden="true" EnablePostBack="true" ConfirmText="Are you sure you want to delete the selected rows?" OnClick="btnMenuDelete_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
