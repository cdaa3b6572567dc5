<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SESReport.aspx.cs" Inherits="FineUIPro.Web.SES.SESReport" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>SES Report</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" OnCustomEvent="PageManager1_CustomEvent" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="SES Report" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="ID" DataIDField="ID" EnableCheckBoxSelect="true" EnableMultiSelect="false"
                    AllowSorting="true" SortField="SES_No" SortDirection="DESC" OnSort="Grid1_Sort"
                    AllowFilters="true" OnFilterChange="Grid1_FilterChange"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                    EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar3" Position="Top" runat="server">
                            <Items>
                                <f:FileUpload ID="fuAttachUrl" Label="Excel" LabelWidth="60px" Width="320px" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnAudit" Text="Import" Icon="DatabaseGo" Hidden="true" EnableAjax="false" OnClick="btnAudit_Click" runat="server" />
                                <f:Button ID="btnExport" Text="Export" Icon="FolderUp" EnableAjax="false" DisableControlBeforePostBack="false" OnClick="btnExport_Click" runat="server" />
                                <f:Button ID="btnDownLoad" Text="Template" Icon="PageExcel" Hidden="true" OnClick="btnDownLoad_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtSES_No" runat="server" Label="SES No." LabelWidth="70px" Width="240px" AutoPostBack="true" OnTextChanged="Text_TextChanged" />
                                <f:TextBox ID="txtShort_Descrption" runat="server" Label="Short Description" LabelWidth="120px" Width="300px" AutoPostBack="true" OnTextChanged="Text_TextChanged" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="SES_No" DataField="SES_No" SortField="SES_No" HeaderText="SES No." Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="Short_Descrption" DataField="Short_Descrption" SortField="Short_Descrption" HeaderText="Short Descrption" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="Start_Date" DataField="Start_Date" SortField="Start_Date" HeaderText="Start Date" Width="110px" Renderer="Date" FieldType="Date" EnableFilter="true" />
                        <f:RenderField ColumnID="End_Date" DataField="End_Date" SortField="End_Date" HeaderText="End Date" Width="110px" Renderer="Date" FieldType="Date" EnableFilter="true" />
                        <f:RenderField ColumnID="Created_by" DataField="Created_by" SortField="Created_by" HeaderText="Created by" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="Created_on" DataField="Created_on" SortField="Created_on" HeaderText="Created on" Width="110px" Renderer="Date" FieldType="Date" EnableFilter="true" />
                        <f:RenderField ColumnID="TECO_Date" DataField="TECO_Date" SortField="TECO_Date" HeaderText="TECO Date" Width="110px" Renderer="Date" FieldType="Date" EnableFilter="true" />
                        <f:RenderField ColumnID="TECO_Format" DataField="TECO_Format" SortField="TECO_Format" HeaderText="TECO Format" Width="110px" Renderer="Date" FieldType="Date" EnableFilter="true" />
                        <f:RenderField ColumnID="Requisitioner" DataField="Requisitioner" SortField="Requisitioner" HeaderText="Requisitioner" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="FO" DataField="FO" SortField="FO" HeaderText="FO" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="Item" DataField="Item" SortField="Item" HeaderText="Item" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="Vendor_Name" DataField="Vendor_Name" SortField="Vendor_Name" HeaderText="Vendor Name" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="Discipline" DataField="Discipline" SortField="Discipline" HeaderText="Discipline" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="SSR_budget" DataField="SSR_budget" SortField="SSR_budget" HeaderText="SSR budget" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="Currency" DataField="Currency" SortField="Currency" HeaderText="Currency" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="Contractor_quotation" DataField="Contractor_quotation" SortField="Contractor_quotation" HeaderText="Contractor quotation" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="SSR_Actual_cost" DataField="SSR_Actual_cost" SortField="SSR_Actual_cost" HeaderText="SSR Actual cost" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="Cost_checker" DataField="Cost_checker" SortField="Cost_checker" HeaderText="Cost checker" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="Tax_rate" DataField="Tax_rate" SortField="Tax_rate" HeaderText="Tax rate" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="Changed_by" DataField="Changed_by" SortField="Changed_by" HeaderText="Changed by" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="Deviation" DataField="Deviation" SortField="Deviation" HeaderText="Deviation" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="Deviation_Percentage" DataField="Deviation_Percentage" SortField="Deviation_Percentage" HeaderText="Deviation Percentage" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="Overrun" DataField="Overrun" SortField="Overrun" HeaderText="Overrun" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="Long_text" DataField="Long_text" SortField="Long_text" HeaderText="Long text" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="Work_Order" DataField="Work_Order" SortField="Work_Order" HeaderText="Work Order" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="Function_location" DataField="Function_location" SortField="Function_location" HeaderText="Function location" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="Main_work_center" DataField="Main_work_center" SortField="Main_work_center" HeaderText="Main work center" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="Work_Center" DataField="Work_Center" SortField="Work_Center" HeaderText="Work Center" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="Dep" DataField="Dep" SortField="Dep" HeaderText="Dep" Width="110px" />
                        <f:RenderField ColumnID="Section" DataField="Section" SortField="Section" HeaderText="Section" Width="110px" />
                        <f:RenderField ColumnID="Cost_center" DataField="Cost_center" SortField="Cost_center" HeaderText="Cost center" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="WBS" DataField="WBS" SortField="WBS" HeaderText="WBS" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="Network" DataField="Network" SortField="Network" HeaderText="Network" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="TODAY" DataField="TODAY" SortField="TODAY" HeaderText="TODAY" Width="110px" Renderer="Date" FieldType="Date" EnableFilter="true" />
                        <f:RenderField ColumnID="Claim_sheets_receive" DataField="Claim_sheets_receive" SortField="Claim_sheets_receive" HeaderText="Claim sheets receive" Width="110px" Renderer="Date" FieldType="Date" EnableFilter="true" />
                        <f:RenderField ColumnID="CS_REC_Format" DataField="CS_REC_Format" SortField="CS_REC_Format" HeaderText="CS REC Format" Width="110px" Renderer="Date" FieldType="Date" EnableFilter="true" />
                        <f:RenderField ColumnID="No_SUBM_To_today" DataField="No_SUBM_To_today" SortField="No_SUBM_To_today" HeaderText="No SUBM To today" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="Contractor_duration" DataField="Contractor_duration" SortField="Contractor_duration" HeaderText="Contractor duration" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="Engineer_confirmed_o" DataField="Engineer_confirmed_o" SortField="Engineer_confirmed_o" HeaderText="Engineer confirmed o" Width="110px" Renderer="Date" FieldType="Date" EnableFilter="true" />
                        <f:RenderField ColumnID="ENG_CONF_Format" DataField="ENG_CONF_Format" SortField="ENG_CONF_Format" HeaderText="ENG CONF Format" Width="110px" Renderer="Date" FieldType="Date" EnableFilter="true" />
                        <f:RenderField ColumnID="No_BoQ_CONF_to_today" DataField="No_BoQ_CONF_to_today" SortField="No_BoQ_CONF_to_today" HeaderText="No BoQ CONF to today" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="BoQ_confirmation_dur" DataField="BoQ_confirmation_dur" SortField="BoQ_confirmation_dur" HeaderText="BoQ confirmation dur" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="SES_Confirmed_on" DataField="SES_Confirmed_on" SortField="SES_Confirmed_on" HeaderText="SES Confirmed on" Width="110px" Renderer="Date" FieldType="Date" EnableFilter="true" />
                        <f:RenderField ColumnID="SES_CONF_Format" DataField="SES_CONF_Format" SortField="SES_CONF_Format" HeaderText="SES CONF Format" Width="110px" Renderer="Date" FieldType="Date" EnableFilter="true" />
                        <f:RenderField ColumnID="No_SES_to_today" DataField="No_SES_to_today" SortField="No_SES_to_today" HeaderText="No SES to today" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="Settlement_duration" DataField="Settlement_duration" SortField="Settlement_duration" HeaderText="Settlement duration" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="Invoiced_on" DataField="Invoiced_on" SortField="Invoiced_on" HeaderText="Invoiced on" Width="110px" Renderer="Date" FieldType="Date" EnableFilter="true" />
                        <f:RenderField ColumnID="Invoice_duration" DataField="Invoice_duration" SortField="Invoice_duration" HeaderText="Invoice duration" Width="110px" />
                        <f:RenderField ColumnID="Payment_made_on" DataField="Payment_made_on" SortField="Payment_made_on" HeaderText="Payment made on" Width="110px" Renderer="Date" FieldType="Date" EnableFilter="true" />
                        <f:RenderField ColumnID="Payment_duration" DataField="Payment_duration" SortField="Payment_duration" HeaderText="Payment duration" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="DateIn" DataField="DateIn" SortField="DateIn" HeaderText="DateIn" Width="110px" Renderer="Date" FieldType="Date" />
                        <f:RenderField ColumnID="Remark1" DataField="Remark1" SortField="Remark1" HeaderText="Remark1" Width="110px" />
                        <f:RenderField ColumnID="Accepted" DataField="Accepted" SortField="Accepted" HeaderText="Accepted" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="Deleted" DataField="Deleted" SortField="Deleted" HeaderText="Deleted" Width="110px" EnableFilter="true" />
                        <f:RenderField ColumnID="Blocked" DataField="Blocked" SortField="Blocked" HeaderText="Blocked" Width="110px" EnableFilter="true" />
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
        <f:HiddenField ID="hdFileName" runat="server" />
        <asp:Label ID="Label2" runat="server" Visible="false" />
        <asp:Label ID="lblContract_Title" runat="server" Visible="false" />
        <f:Window ID="Window1" Title="SES Report" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" IsModal="true"
            CloseAction="HidePostBack" Width="1000px" Height="600px">
        </f:Window>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="Modify" Icon="Pencil" EnablePostBack="true" OnClick="btnMenuEdit_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
