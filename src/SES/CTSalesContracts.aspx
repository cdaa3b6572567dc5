<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CTSalesContracts.aspx.cs" Inherits="FineUIPro.Web.SES.CTSalesContracts" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>CT Sales Contracts</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px">
            <Items>
                <f:Panel ID="panelTopRegion" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BoxFlex="3">
                    <Items>
                <f:Grid ID="Grid1" runat="server" Title="CT Sales Contracts" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="CTSalesContractsId" DataIDField="CTSalesContractsId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                    AllowSorting="true" SortField="ContractNumber" SortDirection="DESC" OnSort="Grid1_Sort" OnFilterChange="Grid1_FilterChange"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                    EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick"
                    EnableRowSelectEvent="true" OnRowSelect="Grid1_RowSelect">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:HiddenField ID="hdID" runat="server" />
                                <f:TextBox ID="txtContractNumber" runat="server" Label="Contract No." LabelWidth="100px" Width="260px" AutoPostBack="true" OnTextChanged="Text_TextChanged" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnNew" Text="Add" Icon="Add" Hidden="true" EnablePostBack="false" runat="server" />
                                <f:Button ID="btnEdit" Text="Modify" Icon="Pencil" Hidden="true" OnClick="btnEdit_Click" runat="server" />
                                <f:Button ID="btnDelete" Text="Delete" Icon="Delete" Hidden="true" OnClick="btnDelete_Click" runat="server" />
                                <f:Button ID="btnExport" Text="Export" Icon="FolderUp" EnableAjax="false" DisableControlBeforePostBack="false" OnClick="btnExport_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="ContractNumber" DataField="ContractNumber" SortField="ContractNumber" HeaderText="Contract No." Width="120px" />
                        <f:RenderField ColumnID="ContractTitle" DataField="ContractTitle" SortField="ContractTitle" HeaderText="Contract Title" Width="180px" />
                        <f:RenderField ColumnID="Customer" DataField="Customer" SortField="Customer" HeaderText="Customer" Width="150px" />
                        <f:RenderField ColumnID="CustomerNum" DataField="CustomerNum" SortField="CustomerNum" HeaderText="Customer No." Width="100px" />
                        <f:RenderField ColumnID="PriceType" DataField="PriceType" SortField="PriceType" HeaderText="Price Type" Width="100px" />
                        <f:RenderField ColumnID="ServiceType" DataField="ServiceType" SortField="ServiceType" HeaderText="Service Type" Width="100px" />
                        <f:RenderField ColumnID="ContractPrice" DataField="ContractPrice" SortField="ContractPrice" HeaderText="Contract Price" Width="110px" />
                        <f:RenderField ColumnID="VAT" DataField="VAT" SortField="VAT" HeaderText="VAT" Width="70px" />
                        <f:RenderField ColumnID="ContractTerm" DataField="ContractTerm" SortField="ContractTerm" HeaderText="Contract Term" Width="180px" />
                        <f:RenderField ColumnID="Status" DataField="Status" SortField="Status" HeaderText="Status" Width="90px" />
                        <f:RenderField ColumnID="DeptOfRevenueName" DataField="DeptOfRevenueName" SortField="DeptOfRevenueName" HeaderText="Dept. of Revenue" Width="120px" />
                        <f:RenderField ColumnID="ConfirmedByName" DataField="ConfirmedByName" SortField="ConfirmedByName" HeaderText="Confirmed By" Width="120px" />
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
                                            EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid2_RowDoubleClick" AllowPaging="true" IsDatabasePaging="true" PageSize="10">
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
                                                <f:RenderField ColumnID="FileName" DataField="FileName" SortField="FileName" HeaderText="File Name" Width="200px" />
                                                <f:RenderField ColumnID="FileType" DataField="FileType" SortField="FileType" HeaderText="File Type" Width="110px" />
                                                <f:RenderField ColumnID="FileTypeCode" DataField="FileTypeCode" SortField="FileTypeCode" HeaderText="File Type Code" Width="110px" />
                                                <f:RenderField ColumnID="UploadManName" DataField="UploadManName" SortField="UploadManName" HeaderText="Upload By" Width="100px" />
                                                <f:RenderField ColumnID="UploadDate" DataField="UploadDate" SortField="UploadDate" HeaderText="Upload Date" Width="100px" Renderer="Date" FieldType="Date" />
                                                <f:RenderField ColumnID="Remark" DataField="Remark" SortField="Remark" HeaderText="Remark" Width="150px" />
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
                                        <f:Grid ID="Grid3" runat="server" ShowHeader="false" ShowBorder="true"
                                            DataKeyNames="FileId" DataIDField="FileId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                                            EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid3_RowDoubleClick" AllowPaging="true" IsDatabasePaging="true" PageSize="10">
                                            <Toolbars>
                                                <f:Toolbar ID="Toolbar3" Position="Top" runat="server">
                                                    <Items>
                                                        <f:DropDownList ID="drpFileType3" Label="File Type" LabelWidth="80px" Width="260px" AutoPostBack="true" OnSelectedIndexChanged="drpFileType3_OnSelectedIndexChanged" runat="server" />
                                                        <f:ToolbarFill ID="ToolbarFill3" runat="server" />
                                                        <f:DropDownList ID="drpFileType3Select" Label="Upload as" LabelWidth="80px" Width="260px" runat="server" />
                                                        <f:Button ID="btnAddFile3" Text="Upload" Icon="Add" Hidden="true" OnClick="btnAddFile3_Click" runat="server" />
                                                    </Items>
                                                </f:Toolbar>
                                            </Toolbars>
                                            <Columns>
                                                <f:RowNumberField />
                                                <f:RenderField ColumnID="FileName" DataField="FileName" SortField="FileName" HeaderText="File Name" Width="200px" />
                                                <f:RenderField ColumnID="FileType" DataField="FileType" SortField="FileType" HeaderText="File Type" Width="110px" />
                                                <f:RenderField ColumnID="FileTypeCode" DataField="FileTypeCode" SortField="FileTypeCode" HeaderText="File Type Code" Width="110px" />
                                                <f:RenderField ColumnID="UploadManName" DataField="UploadManName" SortField="UploadManName" HeaderText="Upload By" Width="100px" />
                                                <f:RenderField ColumnID="UploadDate" DataField="UploadDate" SortField="UploadDate" HeaderText="Upload Date" Width="100px" Renderer="Date" FieldType="Date" />
                                                <f:RenderField ColumnID="Remark" DataField="Remark" SortField="Remark" HeaderText="Remark" Width="150px" />
                                                <f:TemplateField ColumnID="AttachUrl" HeaderText="File" Width="220px">
                                        <ItemTemplate>
                                            <asp:LinkButton ID="lbtnUrl2" runat="server" CommandArgument='<%# Eval("AttachUrl") %>'></asp:LinkButton>
                                        </ItemTemplate>
                                    </f:TemplateField>
                                            </Columns>
                                        </f:Grid>
                                    </Items>
                                </f:Tab>
                            </Tabs>
                        </f:TabStrip>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
        <asp:Label ID="lblNumber" runat="server" Visible="false" />
        <asp:Label ID="Label1" runat="server" Visible="false" />
        <asp:Label ID="Label2" runat="server" Visible="false" />
        <f:Window ID="Window1" Title="CT Sales Contracts" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" IsModal="true"
            CloseAction="HidePostBack" Width="1000px" Height="560px">
        </f:Window>
        <f:Window ID="WindowAtt" Title="Attachment" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="WindowAtt_Close" IsModal="true"
            CloseAction="HidePostBack" Width="700px" Height="500px">
        </f:Window>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="Modify" Icon="Pencil" Hidden="true" EnablePostBack="true" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuView" Text="View" Icon="Find" EnablePostBack="true" OnClick="btnMenuView_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete" Text="Delete" Icon="Delete" Hidden="true" EnablePostBack="true" ConfirmText="Are you sure you want to delete the selected rows?" OnClick="btnMenuDelete_Click" runat="server" />
            </Items>
        </f:Menu>
        <f:Menu ID="Menu2" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit2" Hidden="true" Text="Modify" Icon="Pencil" EnablePostBack="true" OnClick="btnMenuEdit2_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete2" Hidden="true" Text="Delete" Icon="Delete" EnablePostBack="true" ConfirmText="Are you sure you want to delete the selected rows?" OnClick="btnMenuDelete2_Click" runat="server" />
            </Items>
        </f:Menu>
        <f:Menu ID="Menu3" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit3" Hidden="true" Text="Modify" Icon="Pencil" EnablePostBack="true" OnClick="btnMenuEdit3_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete3" Hidden="true" Text="Delete" Icon="Delete" EnablePostBack="true" ConfirmText="Are you sure you want to delete the selected rows?" OnClick="btnMenuDelete3_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
