<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SESRelatedData.aspx.cs" Inherits="FineUIPro.Web.SES.SESRelatedData" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>SES Related Data</title>
    <style>
        .color1 td { background-color: #fff3c4; }
        .color2 td { background-color: #ffd6d6; }
        td.colorRed { color: #d00; font-weight: bold; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px">
            <Items>
                <f:Panel ID="panelTopRegion" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BoxFlex="3">
                    <Items>
                <f:Grid ID="Grid1" runat="server" Title="SES Related Data" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="ID,FO_NO" DataIDField="ID" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                    AllowSorting="true" SortField="FO_NO" SortDirection="DESC" OnSort="Grid1_Sort"
                    AllowFilters="true" OnFilterChange="Grid1_FilterChange" OnRowDataBound="Grid1_RowDataBound"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                    EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick"
                    EnableRowSelectEvent="true" OnRowSelect="Grid1_RowSelect">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:HiddenField ID="hdID" runat="server" />
                                <f:HiddenField ID="hdItemsString" runat="server" />
                                <f:HiddenField ID="hdConstRecords" runat="server" />
                                <f:HiddenField ID="hdFoNo" runat="server" />
                                <f:HiddenField ID="hdDiscipline" runat="server" />
                                <f:HiddenField ID="hdContractor" runat="server" />
                                <f:HiddenField ID="hdContractAdmin" runat="server" />
                                <f:HiddenField ID="hdBuyer" runat="server" />
                                <f:HiddenField ID="hdMainCoord" runat="server" />
                                <f:HiddenField ID="hdMCDepartment" runat="server" />
                                <f:HiddenField ID="hdFCStatus" runat="server" />
                                <f:HiddenField ID="hdFoType" runat="server" />
                                <f:TextBox ID="txtFO" runat="server" Label="FO No." LabelWidth="60px" Width="200px" AutoPostBack="true" OnTextChanged="Text_TextChanged" />
                                <f:DropDownList ID="drpContractor" runat="server" Label="Contractor" LabelWidth="80px" Width="260px" AutoPostBack="true" OnSelectedIndexChanged="Text_TextChanged" />
                                <f:Button ID="btnFind" Text="Find" Icon="Find" OnClick="btnFind_Click" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnNew" Text="Add" Icon="Add" Hidden="true" EnablePostBack="false" runat="server" />
                                <f:Button ID="btnEdit" Text="Modify" Icon="Pencil" Hidden="true" OnClick="btnEdit_Click" runat="server" />
                                <f:Button ID="btnDelete" Text="Delete" Icon="Delete" Hidden="true" OnClick="btnDelete_Click" runat="server" />
                                <f:Button ID="btnSendEmail" Text="Send Email" Icon="Email" Hidden="true" runat="server" />
                                <f:Button ID="btnSearch" Text="Search" Icon="SystemSearch" OnClick="btnSearch_Click" runat="server" />
                                <f:Button ID="btnUpdateState" Text="Update State" Icon="ArrowRefresh" OnClick="btnUpdateState_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                        <f:Toolbar ID="Toolbar6" Position="Top" runat="server">
                            <Items>
                                <f:Button ID="btnSelectAll" Text="Select All" OnClick="btnSelectAll_Click" runat="server" />
                                <f:DropDownList ID="drpDownloadType" runat="server" Label="Download" LabelWidth="70px" Width="240px" AutoPostBack="true" OnSelectedIndexChanged="drpDownloadType_SelectedIndexChanged"><f:ListItem Text="- Download -" Value="0" Selected="true" /><f:ListItem Text="Signed Contracts" Value="1" /><f:ListItem Text="Contract Management" Value="2" /></f:DropDownList>
                                <f:Button ID="btnBatchDownload" Text="Batch Download" Icon="FolderGo" EnableAjax="false" DisableControlBeforePostBack="false" OnClick="btnBatchDownload_Click" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill4" runat="server" />
                                <f:DropDownList ID="drpExportFileType" runat="server" Label="File Type" LabelWidth="70px" Width="240px" />
                                <f:Button ID="btnNCRExport" Text="Export Management" Icon="FolderUp" EnableAjax="false" DisableControlBeforePostBack="false" OnClick="btnNCRExport_Click" runat="server" />
                                <f:Button ID="btnExport" Text="Export" Icon="FolderUp" EnableAjax="false" DisableControlBeforePostBack="false" OnClick="btnExport_Click" runat="server" />
                                <f:Button ID="btnExport1" Text="Export Report" Icon="FolderUp" EnableAjax="false" DisableControlBeforePostBack="false" OnClick="btnExport1_Click" runat="server" />
                                <f:Button ID="btnFoExport" Text="FO Export" Icon="FolderUp" EnableAjax="false" DisableControlBeforePostBack="false" OnClick="btnFoExport_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="FO_NO" DataField="FO_NO" SortField="FO_NO" HeaderText="FO No." Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="FOType" DataField="FOType" SortField="FOType" HeaderText="FO Type" Width="90px" EnableFilter="true" />
                        <f:RenderField ColumnID="Contract_Title" DataField="Contract_Title" SortField="Contract_Title" HeaderText="Contract Title" Width="180px" EnableFilter="true" />
                        <f:RenderField ColumnID="Contractor" DataField="Contractor" SortField="Contractor" HeaderText="Contractor" Width="160px" EnableFilter="true" />
                        <f:RenderField ColumnID="Discipline" DataField="Discipline" SortField="Discipline" HeaderText="Discipline" Width="100px" EnableFilter="true" />
                        <f:RenderField ColumnID="DisciplineCategory" DataField="DisciplineCategory" SortField="DisciplineCategory" HeaderText="Original WC" Width="100px" EnableFilter="true" />
                        <f:RenderField ColumnID="Pricing_Scheme" DataField="Pricing_Scheme" SortField="Pricing_Scheme" HeaderText="Pricing Scheme" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="Item" DataField="Item" SortField="Item" HeaderText="Item" Width="80px" EnableFilter="true" />
                        <f:RenderField ColumnID="Currency" DataField="Currency" SortField="Currency" HeaderText="Currency" Width="70px" EnableFilter="true" />
                        <f:RenderField ColumnID="Material_Group" DataField="Material_Group" SortField="Material_Group" HeaderText="Material Group" Width="100px" EnableFilter="true" />
                        <f:RenderField ColumnID="Purchase_Group" DataField="Purchase_Group" SortField="Purchase_Group" HeaderText="Purchase Group" Width="100px" EnableFilter="true" />
                        <f:RenderField ColumnID="Cost_Element" DataField="Cost_Element" SortField="Cost_Element" HeaderText="Cost Element" Width="100px" EnableFilter="true" />
                        <f:RenderField ColumnID="Vendor_NO" DataField="Vendor_NO" SortField="Vendor_NO" HeaderText="Vendor No." Width="90px" EnableFilter="true" />
                        <f:RenderField ColumnID="Type" DataField="Type" SortField="Type" HeaderText="Type" Width="80px" EnableFilter="true" />
                        <f:RenderField ColumnID="Contract_Admin" DataField="Contract_Admin" SortField="Contract_Admin" HeaderText="Contract Admin" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="Cost_Checker" DataField="Cost_Checker" SortField="Cost_Checker" HeaderText="Cost Checker" Width="100px" EnableFilter="true" />
                        <f:RenderField ColumnID="Buyer" DataField="Buyer" SortField="Buyer" HeaderText="Buyer" Width="90px" EnableFilter="true" />
                        <f:RenderField ColumnID="Main_Coordinator" DataField="Main_Coordinator" SortField="Main_Coordinator" HeaderText="Main Coordinator" Width="120px" EnableFilter="true" />
                        <f:RenderField ColumnID="MCDept" DataField="MCDept" SortField="MCDept" HeaderText="MC Dept." Width="100px" EnableFilter="true" />
                        <f:RenderField ColumnID="User_Representative" DataField="User_Representative" SortField="User_Representative" HeaderText="User Representative" Width="120px" EnableFilter="true" />
                        <f:RenderField ColumnID="Validate_Date" DataField="Validate_Date" SortField="Validate_Date" HeaderText="Validate Date" Width="100px" Renderer="Date" FieldType="Date" />
                        <f:RenderField ColumnID="Expire_Date" DataField="Expire_Date" SortField="Expire_Date" HeaderText="Expire Date" Width="100px" Renderer="Date" FieldType="Date" EnableFilter="true" />
                        <f:RenderField ColumnID="FC_Status" DataField="FC_Status" SortField="FC_Status" HeaderText="FC Status" Width="80px" EnableFilter="true" />
                        <f:RenderField ColumnID="Contract_Person" DataField="Contract_Person" SortField="Contract_Person" HeaderText="Contact Person" Width="100px" EnableFilter="true" />
                        <f:RenderField ColumnID="Contract_Tel" DataField="Contract_Tel" SortField="Contract_Tel" HeaderText="Tel" Width="100px" EnableFilter="true" />
                        <f:RenderField ColumnID="Email" DataField="Email" SortField="Email" HeaderText="Email" Width="140px" EnableFilter="true" />
                        <f:RenderField ColumnID="Allocation" DataField="Allocation" SortField="Allocation" HeaderText="Allocation" Width="80px" />
                        <f:RenderField ColumnID="VolumeAllocation" DataField="VolumeAllocation" SortField="VolumeAllocation" HeaderText="Volume Allocation" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="ConstRecords" DataField="ConstRecords" SortField="ConstRecords" HeaderText="Const. Records" Width="100px" EnableFilter="true" />
                        <f:RenderField ColumnID="RemainingBudget" DataField="RemainingBudget" SortField="RemainingBudget" HeaderText="Remaining Budget" Width="120px" EnableFilter="true" />
                        <f:RenderField ColumnID="RemainingDuration" DataField="RemainingDuration" SortField="RemainingDuration" HeaderText="Remaining Days" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="Actual_Budget" DataField="Actual_Budget" SortField="Actual_Budget" HeaderText="Budget" Width="100px" EnableFilter="true" />
                        <f:RenderField ColumnID="MainHead" DataField="MainHead" SortField="MainHead" HeaderText="Main Head" Width="100px" EnableFilter="true" />
                        <f:RenderField ColumnID="MainHeadContact" DataField="MainHeadContact" SortField="MainHeadContact" HeaderText="Main Head Contact" Width="120px" EnableFilter="true" />
                        <f:RenderField ColumnID="SafetyOfficer" DataField="SafetyOfficer" SortField="SafetyOfficer" HeaderText="Safety Officer" Width="100px" EnableFilter="true" />
                        <f:RenderField ColumnID="SafetyOfficerContact" DataField="SafetyOfficerContact" SortField="SafetyOfficerContact" HeaderText="Safety Officer Contact" Width="130px" EnableFilter="true" />
                        <f:RenderField ColumnID="ProjectManager" DataField="ProjectManager" SortField="ProjectManager" HeaderText="Project Manager" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="ProjectManagerContact" DataField="ProjectManagerContact" SortField="ProjectManagerContact" HeaderText="Project Manager Contact" Width="140px" EnableFilter="true" />
                        <f:RenderField ColumnID="ConnectedTransaction" DataField="Connectedtransaction" SortField="Connectedtransaction" HeaderText="Connected Transaction" Width="130px" EnableFilter="true" />
                        <f:RenderField ColumnID="ExceedLimit" DataField="ExceedLimit" SortField="ExceedLimit" HeaderText="Exceed Limit" Width="90px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" SortField="Remark" HeaderText="Remark" Width="150px" />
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
                <f:Panel ID="panelBottomRegion" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BoxFlex="2">
                    <Items>
                        <f:TabStrip ID="TabStrip1" runat="server" ShowBorder="true" ActiveTabIndex="0" AutoPostBack="true" OnTabIndexChanged="TabStrip1_TabIndexChanged">
                            <Tabs>
                                <f:Tab ID="TabSigned" Title="Signed Contracts" Layout="Fit" runat="server">
                                    <Items>
                                        <f:Grid ID="Grid2" runat="server" ShowHeader="false" ShowBorder="true"
                                            DataKeyNames="FileId" DataIDField="FileId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                                            EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid2_RowDoubleClick">
                                            <Toolbars>
                                                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                                                    <Items>
                                                        <f:DropDownList ID="drpFileType2" Label="File Type" LabelWidth="80px" Width="260px" AutoPostBack="true" OnSelectedIndexChanged="drpFileType2_OnSelectedIndexChanged" runat="server" />
                                                        <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                                                        <f:DropDownList ID="drpFileType2Select" Label="Upload as" LabelWidth="80px" Width="260px" runat="server" />
                                                        <f:Button ID="btnAddFile2" Text="Upload" Icon="Add" Hidden="true" OnClick="btnAddFile2_Click" runat="server" />
                                                    </Items>
                                                </f:Toolbar>
                                            </Toolbars>
                                            <Columns>
                                                <f:RowNumberField />
                                                <f:RenderField ColumnID="FileName" DataField="FileName" HeaderText="File Name" Width="200px" />
                                                <f:RenderField ColumnID="FileType" DataField="FileType" HeaderText="File Type" Width="110px" />
                                                <f:RenderField ColumnID="FileTypeCode" DataField="FileTypeCode" HeaderText="File Type Code" Width="110px" />
                                                <f:RenderField ColumnID="UploadManName" DataField="UploadManName" HeaderText="Upload By" Width="100px" />
                                                <f:RenderField ColumnID="UploadDate" DataField="UploadDate" HeaderText="Upload Date" Width="100px" Renderer="Date" FieldType="Date" />
                                                <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="150px" />
                                                <f:TemplateField ColumnID="AttachUrl" HeaderText="File" Width="220px">
                                                    <ItemTemplate>
                                                        <asp:LinkButton ID="lbtnUrl1" runat="server" CommandArgument='<%# Eval("AttachUrl") %>'></asp:LinkButton>
                                                    </ItemTemplate>
                                                </f:TemplateField>
                                            </Columns>
                                        </f:Grid>
                                    </Items>
                                </f:Tab>
                                <f:Tab ID="TabManagement" Title="Contract Management" Layout="Fit" runat="server">
                                    <Items>
                                        <f:TabStrip ID="TabStrip2" runat="server" ShowBorder="true" ActiveTabIndex="0" AutoPostBack="true" OnTabIndexChanged="TabStrip2_TabIndexChanged">
                                            <Tabs>
                                                <f:Tab ID="Tab1" Title="合同续签 Contract Renewal" Layout="Fit" runat="server">
                                                    <Items>
                                                        <f:Grid ID="Grid3" runat="server" ShowHeader="false" ShowBorder="true" DataKeyNames="FileId" DataIDField="FileId"
                                                            EnableCheckBoxSelect="true" EnableMultiSelect="false" EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid3_RowDoubleClick">
                                                            <Toolbars>
                                                                <f:Toolbar ID="Toolbar3" Position="Top" runat="server">
                                                                    <Items>
                                                                        <f:ToolbarFill ID="ToolbarFill3" runat="server" />
                                                                        <f:Button ID="btnAddFile3" Text="Add" Icon="Add" Hidden="true" OnClick="btnAddFile3_Click" runat="server" />
                                                                    </Items>
                                                                </f:Toolbar>
                                                            </Toolbars>
                                                            <Columns>
                                                                <f:RowNumberField />
                                                                <f:RenderField ColumnID="FileName" DataField="FileName" HeaderText="File Name" Width="200px" />
                                                                <f:RenderField ColumnID="FileTypeId" DataField="FileTypeId" HeaderText="File Type" Width="100px" />
                                                                <f:RenderField ColumnID="FO_NO" DataField="FO_NO" HeaderText="FO No." Width="100px" />
                                                                <f:RenderField ColumnID="Contractor" DataField="Contractor" HeaderText="Contractor" Width="160px" />
                                                                <f:RenderField ColumnID="PreviousFO" DataField="PreviousFO" HeaderText="Previous FO" Width="100px" />
                                                                <f:RenderField ColumnID="UploadManName" DataField="UploadManName" HeaderText="Upload By" Width="100px" />
                                                                <f:RenderField ColumnID="UploadDate" DataField="UploadDate" HeaderText="Upload Date" Width="100px" Renderer="Date" FieldType="Date" />
                                                                <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="150px" />
                                                                <f:TemplateField ColumnID="AttachUrl" HeaderText="File" Width="220px">
                                                                    <ItemTemplate>
                                                                        <asp:LinkButton ID="lbtnUrl2" runat="server" CommandArgument='<%# Eval("AttachUrl") %>'></asp:LinkButton>
                                                                    </ItemTemplate>
                                                                </f:TemplateField>
                                                            </Columns>
                                                        </f:Grid>
                                                    </Items>
                                                </f:Tab>
                                                <f:Tab ID="Tab2" Title="费用增补 Budget Supplement" Layout="Fit" runat="server">
                                                    <Items>
                                                        <f:Grid ID="Grid4" runat="server" ShowHeader="false" ShowBorder="true" DataKeyNames="FileId" DataIDField="FileId"
                                                            EnableCheckBoxSelect="true" EnableMultiSelect="false" EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid4_RowDoubleClick">
                                                            <Toolbars>
                                                                <f:Toolbar ID="Toolbar4" Position="Top" runat="server">
                                                                    <Items>
                                                                        <f:ToolbarFill ID="ToolbarFill5" runat="server" />
                                                                        <f:Button ID="btnAddFile4" Text="Add" Icon="Add" Hidden="true" OnClick="btnAddFile4_Click" runat="server" />
                                                                    </Items>
                                                                </f:Toolbar>
                                                            </Toolbars>
                                                            <Columns>
                                                                <f:RowNumberField />
                                                                <f:RenderField ColumnID="FileName" DataField="FileName" HeaderText="File Name" Width="200px" />
                                                                <f:RenderField ColumnID="FileTypeId" DataField="FileTypeId" HeaderText="File Type" Width="100px" />
                                                                <f:RenderField ColumnID="FO_NO" DataField="FO_NO" HeaderText="FO No." Width="100px" />
                                                                <f:RenderField ColumnID="Contractor" DataField="Contractor" HeaderText="Contractor" Width="160px" />
                                                                <f:RenderField ColumnID="InitialBudget" DataField="InitialBudget" HeaderText="Initial Budget" Width="100px" />
                                                                <f:RenderField ColumnID="SupplementedBudget" DataField="SupplementedBudget" HeaderText="Supplemented Budget" Width="120px" />
                                                                <f:RenderField ColumnID="TotalBudget" DataField="TotalBudget" HeaderText="Total Budget" Width="100px" />
                                                                <f:RenderField ColumnID="UploadManName" DataField="UploadManName" HeaderText="Upload By" Width="100px" />
                                                                <f:RenderField ColumnID="UploadDate" DataField="UploadDate" HeaderText="Upload Date" Width="100px" Renderer="Date" FieldType="Date" />
                                                                <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="150px" />
                                                                <f:TemplateField ColumnID="AttachUrl" HeaderText="File" Width="220px">
                                                                    <ItemTemplate>
                                                                        <asp:LinkButton ID="lbtnUrl3" runat="server" CommandArgument='<%# Eval("AttachUrl") %>'></asp:LinkButton>
                                                                    </ItemTemplate>
                                                                </f:TemplateField>
                                                            </Columns>
                                                        </f:Grid>
                                                    </Items>
                                                </f:Tab>
                                                <f:Tab ID="Tab3" Title="份额变更 Allocation Change" Layout="Fit" runat="server">
                                                    <Items>
                                                        <f:Grid ID="Grid5" runat="server" ShowHeader="false" ShowBorder="true" DataKeyNames="FileId" DataIDField="FileId"
                                                            EnableCheckBoxSelect="true" EnableMultiSelect="false" EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid5_RowDoubleClick">
                                                            <Toolbars>
                                                                <f:Toolbar ID="Toolbar5" Position="Top" runat="server">
                                                                    <Items>
                                                                        <f:ToolbarFill ID="ToolbarFill6" runat="server" />
                                                                        <f:Button ID="btnAddFile5" Text="Add" Icon="Add" Hidden="true" OnClick="btnAddFile5_Click" runat="server" />
                                                                    </Items>
                                                                </f:Toolbar>
                                                            </Toolbars>
                                                            <Columns>
                                                                <f:RowNumberField />
                                                                <f:RenderField ColumnID="FileName" DataField="FileName" HeaderText="File Name" Width="200px" />
                                                                <f:RenderField ColumnID="FileTypeId" DataField="FileTypeId" HeaderText="File Type" Width="100px" />
                                                                <f:RenderField ColumnID="FO_NO" DataField="FO_NO" HeaderText="FO No." Width="100px" />
                                                                <f:RenderField ColumnID="Contractor" DataField="Contractor" HeaderText="Contractor" Width="160px" />
                                                                <f:RenderField ColumnID="InitialBudget" DataField="InitialBudget" HeaderText="Initial Budget" Width="100px" />
                                                                <f:RenderField ColumnID="CurrentAllocation" DataField="CurrentAllocation" HeaderText="Current Allocation(%)" Width="120px" />
                                                                <f:RenderField ColumnID="SupplementedBudget" DataField="SupplementedBudget" HeaderText="Supplemented Budget" Width="120px" />
                                                                <f:RenderField ColumnID="TotalBudget" DataField="TotalBudget" HeaderText="Total Budget" Width="100px" />
                                                                <f:RenderField ColumnID="UploadManName" DataField="UploadManName" HeaderText="Upload By" Width="100px" />
                                                                <f:RenderField ColumnID="UploadDate" DataField="UploadDate" HeaderText="Upload Date" Width="100px" Renderer="Date" FieldType="Date" />
                                                                <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="150px" />
                                                                <f:TemplateField ColumnID="AttachUrl" HeaderText="File" Width="220px">
                                                                    <ItemTemplate>
                                                                        <asp:LinkButton ID="lbtnUrl4" runat="server" CommandArgument='<%# Eval("AttachUrl") %>'></asp:LinkButton>
                                                                    </ItemTemplate>
                                                                </f:TemplateField>
                                                            </Columns>
                                                        </f:Grid>
                                                    </Items>
                                                </f:Tab>
                                                <f:Tab ID="Tab4" Title="短期续延 Short Extension" Layout="Fit" runat="server">
                                                    <Items>
                                                        <f:Grid ID="Grid6" runat="server" ShowHeader="false" ShowBorder="true" DataKeyNames="FileId" DataIDField="FileId"
                                                            EnableCheckBoxSelect="true" EnableMultiSelect="false" EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid6_RowDoubleClick">
                                                            <Toolbars>
                                                                <f:Toolbar ID="Toolbar7" Position="Top" runat="server">
                                                                    <Items>
                                                                        <f:ToolbarFill ID="ToolbarFill7" runat="server" />
                                                                        <f:Button ID="btnAddFile6" Text="Add" Icon="Add" Hidden="true" OnClick="btnAddFile6_Click" runat="server" />
                                                                    </Items>
                                                                </f:Toolbar>
                                                            </Toolbars>
                                                            <Columns>
                                                                <f:RowNumberField />
                                                                <f:RenderField ColumnID="FileName" DataField="FileName" HeaderText="File Name" Width="200px" />
                                                                <f:RenderField ColumnID="FileTypeId" DataField="FileTypeId" HeaderText="File Type" Width="100px" />
                                                                <f:RenderField ColumnID="FO_NO" DataField="FO_NO" HeaderText="FO No." Width="100px" />
                                                                <f:RenderField ColumnID="Contractor" DataField="Contractor" HeaderText="Contractor" Width="160px" />
                                                                <f:RenderField ColumnID="StartDate" DataField="StartDate" HeaderText="Start Date" Width="100px" Renderer="Date" FieldType="Date" />
                                                                <f:RenderField ColumnID="EndDate" DataField="EndDate" HeaderText="End Date" Width="100px" Renderer="Date" FieldType="Date" />
                                                                <f:RenderField ColumnID="UploadManName" DataField="UploadManName" HeaderText="Upload By" Width="100px" />
                                                                <f:RenderField ColumnID="UploadDate" DataField="UploadDate" HeaderText="Upload Date" Width="100px" Renderer="Date" FieldType="Date" />
                                                                <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="150px" />
                                                                <f:TemplateField ColumnID="AttachUrl" HeaderText="File" Width="220px">
                                                                    <ItemTemplate>
                                                                        <asp:LinkButton ID="lbtnUrl5" runat="server" CommandArgument='<%# Eval("AttachUrl") %>'></asp:LinkButton>
                                                                    </ItemTemplate>
                                                                </f:TemplateField>
                                                            </Columns>
                                                        </f:Grid>
                                                    </Items>
                                                </f:Tab>
                                                <f:Tab ID="Tab5" Title="EHSQ审计报告 EHSQ Audit" Layout="Fit" runat="server">
                                                    <Items>
                                                        <f:Grid ID="Grid7" runat="server" ShowHeader="false" ShowBorder="true" DataKeyNames="FileId" DataIDField="FileId"
                                                            EnableCheckBoxSelect="true" EnableMultiSelect="false" EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid7_RowDoubleClick">
                                                            <Toolbars>
                                                                <f:Toolbar ID="Toolbar8" Position="Top" runat="server">
                                                                    <Items>
                                                                        <f:ToolbarFill ID="ToolbarFill8" runat="server" />
                                                                        <f:Button ID="btnAddFile7" Text="Add" Icon="Add" Hidden="true" OnClick="btnAddFile7_Click" runat="server" />
                                                                    </Items>
                                                                </f:Toolbar>
                                                            </Toolbars>
                                                            <Columns>
                                                                <f:RowNumberField />
                                                                <f:RenderField ColumnID="FileName" DataField="FileName" HeaderText="File Name" Width="200px" />
                                                                <f:RenderField ColumnID="FileTypeId" DataField="FileTypeId" HeaderText="File Type" Width="100px" />
                                                                <f:RenderField ColumnID="FO_NO" DataField="FO_NO" HeaderText="FO No." Width="100px" />
                                                                <f:RenderField ColumnID="Contractor" DataField="Contractor" HeaderText="Contractor" Width="160px" />
                                                                <f:RenderField ColumnID="ContractorType" DataField="ContractorType" HeaderText="Contractor Type" Width="110px" />
                                                                <f:RenderField ColumnID="AuditDate" DataField="AuditDate" HeaderText="Audit Date" Width="100px" Renderer="Date" FieldType="Date" />
                                                                <f:RenderField ColumnID="AuditResult" DataField="AuditResult" HeaderText="Audit Result" Width="100px" />
                                                                <f:RenderField ColumnID="UploadManName" DataField="UploadManName" HeaderText="Upload By" Width="100px" />
                                                                <f:RenderField ColumnID="UploadDate" DataField="UploadDate" HeaderText="Upload Date" Width="100px" Renderer="Date" FieldType="Date" />
                                                                <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="150px" />
                                                                <f:TemplateField ColumnID="AttachUrl" HeaderText="File" Width="220px">
                                                                    <ItemTemplate>
                                                                        <asp:LinkButton ID="lbtnUrl6" runat="server" CommandArgument='<%# Eval("AttachUrl") %>'></asp:LinkButton>
                                                                    </ItemTemplate>
                                                                </f:TemplateField>
                                                            </Columns>
                                                        </f:Grid>
                                                    </Items>
                                                </f:Tab>
                                                <f:Tab ID="Tab6" Title="NCR" Layout="Fit" runat="server">
                                                    <Items>
                                                        <f:Grid ID="Grid8" runat="server" ShowHeader="false" ShowBorder="true" DataKeyNames="FileId" DataIDField="FileId"
                                                            EnableCheckBoxSelect="true" EnableMultiSelect="false" EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid8_RowDoubleClick">
                                                            <Toolbars>
                                                                <f:Toolbar ID="Toolbar9" Position="Top" runat="server">
                                                                    <Items>
                                                                        <f:ToolbarFill ID="ToolbarFill9" runat="server" />
                                                                        <f:Button ID="btnAddFile" Text="Add" Icon="Add" Hidden="true" OnClick="btnAddFile_Click" runat="server" />
                                                                    </Items>
                                                                </f:Toolbar>
                                                            </Toolbars>
                                                            <Columns>
                                                                <f:RowNumberField />
                                                                <f:RenderField ColumnID="FileName" DataField="FileName" HeaderText="File Name" Width="200px" />
                                                                <f:RenderField ColumnID="FileTypeId" DataField="FileTypeId" HeaderText="File Type" Width="100px" />
                                                                <f:RenderField ColumnID="FO_NO" DataField="FO_NO" HeaderText="FO No." Width="100px" />
                                                                <f:RenderField ColumnID="OccurDate" DataField="OccurDate" HeaderText="Date" Width="100px" Renderer="Date" FieldType="Date" />
                                                                <f:RenderField ColumnID="DepartName" DataField="DepartName" HeaderText="BYC Dept." Width="120px" />
                                                                <f:RenderField ColumnID="UploadManName" DataField="UploadManName" HeaderText="Upload By" Width="100px" />
                                                                <f:RenderField ColumnID="UploadDate" DataField="UploadDate" HeaderText="Upload Date" Width="100px" Renderer="Date" FieldType="Date" />
                                                                <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="150px" />
                                                                <f:TemplateField ColumnID="AttachUrl" HeaderText="File" Width="220px">
                                                                    <ItemTemplate>
                                                                        <asp:LinkButton ID="lbtnUrl8" runat="server" CommandArgument='<%# Eval("AttachUrl") %>'></asp:LinkButton>
                                                                    </ItemTemplate>
                                                                </f:TemplateField>
                                                            </Columns>
                                                        </f:Grid>
                                                    </Items>
                                                </f:Tab>
                                                <f:Tab ID="Tab7" Title="合同约谈 Contract Interview" Layout="Fit" runat="server">
                                                    <Items>
                                                        <f:Grid ID="Grid9" runat="server" ShowHeader="false" ShowBorder="true" DataKeyNames="FileId" DataIDField="FileId"
                                                            EnableCheckBoxSelect="true" EnableMultiSelect="false" EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid9_RowDoubleClick">
                                                            <Toolbars>
                                                                <f:Toolbar ID="Toolbar10" Position="Top" runat="server">
                                                                    <Items>
                                                                        <f:ToolbarFill ID="ToolbarFill10" runat="server" />
                                                                        <f:Button ID="btnAddFile9" Text="Add" Icon="Add" Hidden="true" OnClick="btnAddFile9_Click" runat="server" />
                                                                    </Items>
                                                                </f:Toolbar>
                                                            </Toolbars>
                                                            <Columns>
                                                                <f:RowNumberField />
                                                                <f:RenderField ColumnID="FileName" DataField="FileName" HeaderText="File Name" Width="200px" />
                                                                <f:RenderField ColumnID="FileTypeId" DataField="FileTypeId" HeaderText="File Type" Width="100px" />
                                                                <f:RenderField ColumnID="FO_NO" DataField="FO_NO" HeaderText="FO No." Width="100px" />
                                                                <f:RenderField ColumnID="OccurDate" DataField="OccurDate" HeaderText="Date" Width="100px" Renderer="Date" FieldType="Date" />
                                                                <f:RenderField ColumnID="DepartName" DataField="DepartName" HeaderText="BYC Dept." Width="120px" />
                                                                <f:RenderField ColumnID="UploadManName" DataField="UploadManName" HeaderText="Upload By" Width="100px" />
                                                                <f:RenderField ColumnID="UploadDate" DataField="UploadDate" HeaderText="Upload Date" Width="100px" Renderer="Date" FieldType="Date" />
                                                                <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="150px" />
                                                                <f:TemplateField ColumnID="AttachUrl" HeaderText="File" Width="220px">
                                                                    <ItemTemplate>
                                                                        <asp:LinkButton ID="lbtnUrl9" runat="server" CommandArgument='<%# Eval("AttachUrl") %>'></asp:LinkButton>
                                                                    </ItemTemplate>
                                                                </f:TemplateField>
                                                            </Columns>
                                                        </f:Grid>
                                                    </Items>
                                                </f:Tab>
                                                <f:Tab ID="Tab8" Title="开工会 Kick-off Meeting" Layout="Fit" runat="server">
                                                    <Items>
                                                        <f:Grid ID="Grid10" runat="server" ShowHeader="false" ShowBorder="true" DataKeyNames="FileId" DataIDField="FileId"
                                                            EnableCheckBoxSelect="true" EnableMultiSelect="false" EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid10_RowDoubleClick">
                                                            <Toolbars>
                                                                <f:Toolbar ID="Toolbar11" Position="Top" runat="server">
                                                                    <Items>
                                                                        <f:ToolbarFill ID="ToolbarFill11" runat="server" />
                                                                        <f:Button ID="btnAddFile10" Text="Add" Icon="Add" Hidden="true" OnClick="btnAddFile10_Click" runat="server" />
                                                                    </Items>
                                                                </f:Toolbar>
                                                            </Toolbars>
                                                            <Columns>
                                                                <f:RowNumberField />
                                                                <f:RenderField ColumnID="FileName" DataField="FileName" HeaderText="File Name" Width="200px" />
                                                                <f:RenderField ColumnID="FileTypeId" DataField="FileTypeId" HeaderText="File Type" Width="100px" />
                                                                <f:RenderField ColumnID="FO_NO" DataField="FO_NO" HeaderText="FO No." Width="100px" />
                                                                <f:RenderField ColumnID="OccurDate" DataField="OccurDate" HeaderText="Date" Width="100px" Renderer="Date" FieldType="Date" />
                                                                <f:RenderField ColumnID="DepartName" DataField="DepartName" HeaderText="BYC Dept." Width="120px" />
                                                                <f:RenderField ColumnID="UploadManName" DataField="UploadManName" HeaderText="Upload By" Width="100px" />
                                                                <f:RenderField ColumnID="UploadDate" DataField="UploadDate" HeaderText="Upload Date" Width="100px" Renderer="Date" FieldType="Date" />
                                                                <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="150px" />
                                                                <f:TemplateField ColumnID="AttachUrl" HeaderText="File" Width="220px">
                                                                    <ItemTemplate>
                                                                        <asp:LinkButton ID="lbtnUrl10" runat="server" CommandArgument='<%# Eval("AttachUrl") %>'></asp:LinkButton>
                                                                    </ItemTemplate>
                                                                </f:TemplateField>
                                                            </Columns>
                                                        </f:Grid>
                                                    </Items>
                                                </f:Tab>
                                                <f:Tab ID="Tab9" Title="会议纪要 Meeting Minutes" Layout="Fit" runat="server">
                                                    <Items>
                                                        <f:Grid ID="Grid11" runat="server" ShowHeader="false" ShowBorder="true" DataKeyNames="FileId" DataIDField="FileId"
                                                            EnableCheckBoxSelect="true" EnableMultiSelect="false" EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid11_RowDoubleClick">
                                                            <Toolbars>
                                                                <f:Toolbar ID="Toolbar12" Position="Top" runat="server">
                                                                    <Items>
                                                                        <f:ToolbarFill ID="ToolbarFill12" runat="server" />
                                                                        <f:Button ID="btnAddFile11" Text="Add" Icon="Add" Hidden="true" OnClick="btnAddFile11_Click" runat="server" />
                                                                    </Items>
                                                                </f:Toolbar>
                                                            </Toolbars>
                                                            <Columns>
                                                                <f:RowNumberField />
                                                                <f:RenderField ColumnID="FileName" DataField="FileName" HeaderText="File Name" Width="200px" />
                                                                <f:RenderField ColumnID="FileTypeId" DataField="FileTypeId" HeaderText="File Type" Width="100px" />
                                                                <f:RenderField ColumnID="FO_NO" DataField="FO_NO" HeaderText="FO No." Width="100px" />
                                                                <f:RenderField ColumnID="OccurDate" DataField="OccurDate" HeaderText="Date" Width="100px" Renderer="Date" FieldType="Date" />
                                                                <f:RenderField ColumnID="DepartName" DataField="DepartName" HeaderText="BYC Dept." Width="120px" />
                                                                <f:RenderField ColumnID="UploadManName" DataField="UploadManName" HeaderText="Upload By" Width="100px" />
                                                                <f:RenderField ColumnID="UploadDate" DataField="UploadDate" HeaderText="Upload Date" Width="100px" Renderer="Date" FieldType="Date" />
                                                                <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="150px" />
                                                                <f:TemplateField ColumnID="AttachUrl" HeaderText="File" Width="220px">
                                                                    <ItemTemplate>
                                                                        <asp:LinkButton ID="lbtnUrl11" runat="server" CommandArgument='<%# Eval("AttachUrl") %>'></asp:LinkButton>
                                                                    </ItemTemplate>
                                                                </f:TemplateField>
                                                            </Columns>
                                                        </f:Grid>
                                                    </Items>
                                                </f:Tab>
                                                <f:Tab ID="Tab10" Title="停工整改报告 Stop Work Report" Layout="Fit" runat="server">
                                                    <Items>
                                                        <f:Grid ID="Grid12" runat="server" ShowHeader="false" ShowBorder="true" DataKeyNames="FileId" DataIDField="FileId"
                                                            EnableCheckBoxSelect="true" EnableMultiSelect="false" EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid12_RowDoubleClick">
                                                            <Toolbars>
                                                                <f:Toolbar ID="Toolbar13" Position="Top" runat="server">
                                                                    <Items>
                                                                        <f:ToolbarFill ID="ToolbarFill13" runat="server" />
                                                                        <f:Button ID="btnAddFile12" Text="Add" Icon="Add" Hidden="true" OnClick="btnAddFile12_Click" runat="server" />
                                                                    </Items>
                                                                </f:Toolbar>
                                                            </Toolbars>
                                                            <Columns>
                                                                <f:RowNumberField />
                                                                <f:RenderField ColumnID="FileName" DataField="FileName" HeaderText="File Name" Width="200px" />
                                                                <f:RenderField ColumnID="FileTypeId" DataField="FileTypeId" HeaderText="File Type" Width="100px" />
                                                                <f:RenderField ColumnID="FO_NO" DataField="FO_NO" HeaderText="FO No." Width="100px" />
                                                                <f:RenderField ColumnID="OccurDate" DataField="OccurDate" HeaderText="Date" Width="100px" Renderer="Date" FieldType="Date" />
                                                                <f:RenderField ColumnID="DepartName" DataField="DepartName" HeaderText="BYC Dept." Width="120px" />
                                                                <f:RenderField ColumnID="UploadManName" DataField="UploadManName" HeaderText="Upload By" Width="100px" />
                                                                <f:RenderField ColumnID="UploadDate" DataField="UploadDate" HeaderText="Upload Date" Width="100px" Renderer="Date" FieldType="Date" />
                                                                <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="150px" />
                                                                <f:TemplateField ColumnID="AttachUrl" HeaderText="File" Width="220px">
                                                                    <ItemTemplate>
                                                                        <asp:LinkButton ID="lbtnUrl12" runat="server" CommandArgument='<%# Eval("AttachUrl") %>'></asp:LinkButton>
                                                                    </ItemTemplate>
                                                                </f:TemplateField>
                                                            </Columns>
                                                        </f:Grid>
                                                    </Items>
                                                </f:Tab>
                                                <f:Tab ID="Tab11" Title="合同终止 Termination" Layout="Fit" runat="server">
                                                    <Items>
                                                        <f:Grid ID="Grid13" runat="server" ShowHeader="false" ShowBorder="true" DataKeyNames="FileId" DataIDField="FileId"
                                                            EnableCheckBoxSelect="true" EnableMultiSelect="false" EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid13_RowDoubleClick">
                                                            <Toolbars>
                                                                <f:Toolbar ID="Toolbar14" Position="Top" runat="server">
                                                                    <Items>
                                                                        <f:ToolbarFill ID="ToolbarFill14" runat="server" />
                                                                        <f:Button ID="btnAddFile13" Text="Add" Icon="Add" Hidden="true" OnClick="btnAddFile13_Click" runat="server" />
                                                                    </Items>
                                                                </f:Toolbar>
                                                            </Toolbars>
                                                            <Columns>
                                                                <f:RowNumberField />
                                                                <f:RenderField ColumnID="FileName" DataField="FileName" HeaderText="File Name" Width="200px" />
                                                                <f:RenderField ColumnID="FileTypeId" DataField="FileTypeId" HeaderText="File Type" Width="100px" />
                                                                <f:RenderField ColumnID="FO_NO" DataField="FO_NO" HeaderText="FO No." Width="100px" />
                                                                <f:RenderField ColumnID="OccurDate" DataField="OccurDate" HeaderText="Date" Width="100px" Renderer="Date" FieldType="Date" />
                                                                <f:RenderField ColumnID="DepartName" DataField="DepartName" HeaderText="BYC Dept." Width="120px" />
                                                                <f:RenderField ColumnID="UploadManName" DataField="UploadManName" HeaderText="Upload By" Width="100px" />
                                                                <f:RenderField ColumnID="UploadDate" DataField="UploadDate" HeaderText="Upload Date" Width="100px" Renderer="Date" FieldType="Date" />
                                                                <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="150px" />
                                                                <f:TemplateField ColumnID="AttachUrl" HeaderText="File" Width="220px">
                                                                    <ItemTemplate>
                                                                        <asp:LinkButton ID="lbtnUrl13" runat="server" CommandArgument='<%# Eval("AttachUrl") %>'></asp:LinkButton>
                                                                    </ItemTemplate>
                                                                </f:TemplateField>
                                                            </Columns>
                                                        </f:Grid>
                                                    </Items>
                                                </f:Tab>
                                                <f:Tab ID="Tab12" Title="组织架构 Organization" Layout="Fit" runat="server">
                                                    <Items>
                                                        <f:Grid ID="Grid14" runat="server" ShowHeader="false" ShowBorder="true" DataKeyNames="FileId" DataIDField="FileId"
                                                            EnableCheckBoxSelect="true" EnableMultiSelect="false" EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid14_RowDoubleClick">
                                                            <Toolbars>
                                                                <f:Toolbar ID="Toolbar15" Position="Top" runat="server">
                                                                    <Items>
                                                                        <f:ToolbarFill ID="ToolbarFill15" runat="server" />
                                                                        <f:Button ID="btnAddFile14" Text="Add" Icon="Add" Hidden="true" OnClick="btnAddFile14_Click" runat="server" />
                                                                    </Items>
                                                                </f:Toolbar>
                                                            </Toolbars>
                                                            <Columns>
                                                                <f:RowNumberField />
                                                                <f:RenderField ColumnID="FileName" DataField="FileName" HeaderText="File Name" Width="200px" />
                                                                <f:RenderField ColumnID="FileTypeId" DataField="FileTypeId" HeaderText="File Type" Width="100px" />
                                                                <f:RenderField ColumnID="FO_NO" DataField="FO_NO" HeaderText="FO No." Width="100px" />
                                                                <f:RenderField ColumnID="OccurDate" DataField="OccurDate" HeaderText="Date" Width="100px" Renderer="Date" FieldType="Date" />
                                                                <f:RenderField ColumnID="DepartName" DataField="DepartName" HeaderText="BYC Dept." Width="120px" />
                                                                <f:RenderField ColumnID="UploadManName" DataField="UploadManName" HeaderText="Upload By" Width="100px" />
                                                                <f:RenderField ColumnID="UploadDate" DataField="UploadDate" HeaderText="Upload Date" Width="100px" Renderer="Date" FieldType="Date" />
                                                                <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="150px" />
                                                                <f:TemplateField ColumnID="AttachUrl" HeaderText="File" Width="220px">
                                                                    <ItemTemplate>
                                                                        <asp:LinkButton ID="lbtnUrl14" runat="server" CommandArgument='<%# Eval("AttachUrl") %>'></asp:LinkButton>
                                                                    </ItemTemplate>
                                                                </f:TemplateField>
                                                            </Columns>
                                                        </f:Grid>
                                                    </Items>
                                                </f:Tab>
                                                <f:Tab ID="Tab13" Title="框架承包商评估表 Frame Contractor Evaluation" Layout="Fit" runat="server">
                                                    <Items>
                                                        <f:Grid ID="Grid15" runat="server" ShowHeader="false" ShowBorder="true" DataKeyNames="FileId" DataIDField="FileId"
                                                            EnableCheckBoxSelect="true" EnableMultiSelect="false" EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid15_RowDoubleClick">
                                                            <Toolbars>
                                                                <f:Toolbar ID="Toolbar16" Position="Top" runat="server">
                                                                    <Items>
                                                                        <f:ToolbarFill ID="ToolbarFill16" runat="server" />
                                                                        <f:Button ID="btnAddFile15" Text="Add" Icon="Add" Hidden="true" OnClick="btnAddFile15_Click" runat="server" />
                                                                    </Items>
                                                                </f:Toolbar>
                                                            </Toolbars>
                                                            <Columns>
                                                                <f:RowNumberField />
                                                                <f:RenderField ColumnID="FileName" DataField="FileName" HeaderText="File Name" Width="200px" />
                                                                <f:RenderField ColumnID="FileTypeId" DataField="FileTypeId" HeaderText="File Type" Width="100px" />
                                                                <f:RenderField ColumnID="FO_NO" DataField="FO_NO" HeaderText="FO No." Width="100px" />
                                                                <f:RenderField ColumnID="OccurDate" DataField="OccurDate" HeaderText="Date" Width="100px" Renderer="Date" FieldType="Date" />
                                                                <f:RenderField ColumnID="DepartName" DataField="DepartName" HeaderText="BYC Dept." Width="120px" />
                                                                <f:RenderField ColumnID="UploadManName" DataField="UploadManName" HeaderText="Upload By" Width="100px" />
                                                                <f:RenderField ColumnID="UploadDate" DataField="UploadDate" HeaderText="Upload Date" Width="100px" Renderer="Date" FieldType="Date" />
                                                                <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="150px" />
                                                                <f:TemplateField ColumnID="AttachUrl" HeaderText="File" Width="220px">
                                                                    <ItemTemplate>
                                                                        <asp:LinkButton ID="lbtnUrl15" runat="server" CommandArgument='<%# Eval("AttachUrl") %>'></asp:LinkButton>
                                                                    </ItemTemplate>
                                                                </f:TemplateField>
                                                            </Columns>
                                                        </f:Grid>
                                                    </Items>
                                                </f:Tab>
                                            </Tabs>
                                        </f:TabStrip>
                                    </Items>
                                </f:Tab>
                            </Tabs>
                        </f:TabStrip>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
        <asp:Label ID="Label1" runat="server" Visible="false" />
        <asp:Label ID="Label2" runat="server" Visible="false" />
        <asp:Label ID="Label3" runat="server" Visible="false" />
        <asp:Label ID="Label4" runat="server" Visible="false" />
        <asp:Label ID="Label5" runat="server" Visible="false" />
        <asp:Label ID="Label6" runat="server" Visible="false" />
        <asp:Label ID="Label7" runat="server" Visible="false" />
        <asp:Label ID="Label8" runat="server" Visible="false" />
        <asp:Label ID="Label9" runat="server" Visible="false" />
        <asp:Label ID="Label10" runat="server" Visible="false" />
        <asp:Label ID="Label11" runat="server" Visible="false" />
        <asp:Label ID="Label12" runat="server" Visible="false" />
        <asp:Label ID="Label13" runat="server" Visible="false" />
        <asp:Label ID="Label14" runat="server" Visible="false" />
        <f:Window ID="Window1" Title="SES Related Data" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" IsModal="true" OnClose="Window1_Close" CloseAction="HidePostBack" Width="1100px" Height="620px">
        </f:Window>
        <f:Window ID="Window2" Title="SES Related Data" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" IsModal="true" Width="900px" Height="500px">
        </f:Window>
        <f:Window ID="Window3" Title="Search" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" IsModal="true" OnClose="Window3_Close" CloseAction="HidePostBack" Width="800px" Height="420px">
        </f:Window>
        <f:Window ID="WindowAtt" Title="Attachment" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" IsModal="true" OnClose="WindowAtt_Close" CloseAction="HidePostBack" Width="700px" Height="500px">
        </f:Window>
        <f:Window ID="Window5" Title="Contract Management" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" IsModal="true" OnClose="Window5_Close" CloseAction="HidePostBack" Width="900px" Height="520px">
        </f:Window>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="Modify" Icon="Pencil" Hidden="true" EnablePostBack="true" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete" Text="Delete" Icon="Delete" Hidden="true" EnablePostBack="true" ConfirmText="Are you sure you want to delete the selected rows?" OnClick="btnMenuDelete_Click" runat="server" />
                <f:MenuButton ID="btnMenuView" Text="View" Icon="Find" EnablePostBack="true" OnClick="btnMenuView_Click" runat="server" />
            </Items>
        </f:Menu>
        <f:Menu ID="Menu2" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit2" Text="Modify" Icon="Pencil" Hidden="true" EnablePostBack="true" OnClick="btnMenuEdit2_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete2" Text="Delete" Icon="Delete" Hidden="true" EnablePostBack="true" ConfirmText="Are you sure you want to delete the selected rows?" OnClick="btnMenuDelete2_Click" runat="server" />
            </Items>
        </f:Menu>
        <f:Menu ID="Menu3" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit3" Text="Modify" Icon="Pencil" Hidden="true" EnablePostBack="true" OnClick="btnMenuEdit3_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete3" Text="Delete" Icon="Delete" Hidden="true" EnablePostBack="true" ConfirmText="Are you sure you want to delete the selected rows?" OnClick="btnMenuDelete3_Click" runat="server" />
            </Items>
        </f:Menu>
        <f:Menu ID="Menu4" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit4" Text="Modify" Icon="Pencil" Hidden="true" EnablePostBack="true" OnClick="btnMenuEdit4_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete4" Text="Delete" Icon="Delete" Hidden="true" EnablePostBack="true" ConfirmText="Are you sure you want to delete the selected rows?" OnClick="btnMenuDelete4_Click" runat="server" />
            </Items>
        </f:Menu>
        <f:Menu ID="Menu5" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit5" Text="Modify" Icon="Pencil" Hidden="true" EnablePostBack="true" OnClick="btnMenuEdit5_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete5" Text="Delete" Icon="Delete" Hidden="true" EnablePostBack="true" ConfirmText="Are you sure you want to delete the selected rows?" OnClick="btnMenuDelete5_Click" runat="server" />
            </Items>
        </f:Menu>
        <f:Menu ID="Menu6" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit6" Text="Modify" Icon="Pencil" Hidden="true" EnablePostBack="true" OnClick="btnMenuEdit6_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete6" Text="Delete" Icon="Delete" Hidden="true" EnablePostBack="true" ConfirmText="Are you sure you want to delete the selected rows?" OnClick="btnMenuDelete6_Click" runat="server" />
            </Items>
        </f:Menu>
        <f:Menu ID="Menu7" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit7" Text="Modify" Icon="Pencil" Hidden="true" EnablePostBack="true" OnClick="btnMenuEdit7_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete7" Text="Delete" Icon="Delete" Hidden="true" EnablePostBack="true" ConfirmText="Are you sure you want to delete the selected rows?" OnClick="btnMenuDelete7_Click" runat="server" />
            </Items>
        </f:Menu>
        <f:Menu ID="Menu8" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit8" Text="Modify" Icon="Pencil" Hidden="true" EnablePostBack="true" OnClick="btnMenuEdit8_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete8" Text="Delete" Icon="Delete" Hidden="true" EnablePostBack="true" ConfirmText="Are you sure you want to delete the selected rows?" OnClick="btnMenuDelete8_Click" runat="server" />
            </Items>
        </f:Menu>
        <f:Menu ID="Menu9" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit9" Text="Modify" Icon="Pencil" Hidden="true" EnablePostBack="true" OnClick="btnMenuEdit9_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete9" Text="Delete" Icon="Delete" Hidden="true" EnablePostBack="true" ConfirmText="Are you sure you want to delete the selected rows?" OnClick="btnMenuDelete9_Click" runat="server" />
            </Items>
        </f:Menu>
        <f:Menu ID="Menu10" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit10" Text="Modify" Icon="Pencil" Hidden="true" EnablePostBack="true" OnClick="btnMenuEdit10_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete10" Text="Delete" Icon="Delete" Hidden="true" EnablePostBack="true" ConfirmText="Are you sure you want to delete the selected rows?" OnClick="btnMenuDelete10_Click" runat="server" />
            </Items>
        </f:Menu>
        <f:Menu ID="Menu11" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit11" Text="Modify" Icon="Pencil" Hidden="true" EnablePostBack="true" OnClick="btnMenuEdit11_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete11" Text="Delete" Icon="Delete" Hidden="true" EnablePostBack="true" ConfirmText="Are you sure you want to delete the selected rows?" OnClick="btnMenuDelete11_Click" runat="server" />
            </Items>
        </f:Menu>
        <f:Menu ID="Menu12" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit12" Text="Modify" Icon="Pencil" Hidden="true" EnablePostBack="true" OnClick="btnMenuEdit12_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete12" Text="Delete" Icon="Delete" Hidden="true" EnablePostBack="true" ConfirmText="Are you sure you want to delete the selected rows?" OnClick="btnMenuDelete12_Click" runat="server" />
            </Items>
        </f:Menu>
        <f:Menu ID="Menu13" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit13" Text="Modify" Icon="Pencil" Hidden="true" EnablePostBack="true" OnClick="btnMenuEdit13_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete13" Text="Delete" Icon="Delete" Hidden="true" EnablePostBack="true" ConfirmText="Are you sure you want to delete the selected rows?" OnClick="btnMenuDelete13_Click" runat="server" />
            </Items>
        </f:Menu>
        <f:Menu ID="Menu14" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit14" Text="Modify" Icon="Pencil" Hidden="true" EnablePostBack="true" OnClick="btnMenuEdit14_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete14" Text="Delete" Icon="Delete" Hidden="true" EnablePostBack="true" ConfirmText="Are you sure you want to delete the selected rows?" OnClick="btnMenuDelete14_Click" runat="server" />
            </Items>
        </f:Menu>
        <f:Menu ID="Menu15" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit15" Text="Modify" Icon="Pencil" Hidden="true" EnablePostBack="true" OnClick="btnMenuEdit15_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete15" Text="Delete" Icon="Delete" Hidden="true" EnablePostBack="true" ConfirmText="Are you sure you want to delete the selected rows?" OnClick="btnMenuDelete15_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
