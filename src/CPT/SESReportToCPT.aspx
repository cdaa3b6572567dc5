<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SESReportToCPT.aspx.cs" Inherits="FineUIPro.Web.CPT.SESReportToCPT" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>SES Report to CPT</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" OnCustomEvent="PageManager1_CustomEvent" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px">
            <Items>
                <f:Panel ID="panelTopRegion" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BoxFlex="3">
                    <Items>
                <f:Grid ID="Grid1" runat="server" Title="CPT" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="CPT_No" DataIDField="CPT_No" EnableCheckBoxSelect="true" EnableMultiSelect="false"
                    AllowSorting="true" SortField="Report_Date" SortDirection="DESC" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                    EnableRowClickEvent="true" OnRowClick="Grid1_RowClick">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar3" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="ddlCtDirector" runat="server" Label="CT Director" LabelWidth="90px" Width="260px" />
                                <f:DropDownList ID="ddlLastPayment" runat="server" Label="Last payment" LabelWidth="100px" Width="220px">
                                    <f:ListItem Text="- Please select -" Value="0" />
                                    <f:ListItem Text="Y" Value="Y" />
                                    <f:ListItem Text="N" Value="N" />
                                </f:DropDownList>
                                <f:TextBox ID="txtCPTNO" runat="server" Label="CPT No." LabelWidth="70px" Width="260px" Readonly="true" />
                                <f:Button ID="btnCancel" Text="Clear" Icon="Cancel" OnClick="btnCancel_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                        <f:Toolbar ID="Toolbar4" Position="Top" runat="server">
                            <Items>
                                <f:FileUpload ID="cptAttachUrl" Label="Excel" LabelWidth="60px" Width="320px" runat="server" />
                                <f:Button ID="btnAudit" Text="Import to CPT" Icon="DatabaseGo" EnableAjax="false" OnClick="btnAudit_Click" runat="server" />
                                <f:Button ID="btnDownLoad" Text="Template" Icon="PageExcel" OnClick="btnDownLoad_Click" runat="server" />
                                <f:Button ID="btnExport" Text="Export" Icon="FolderUp" EnableAjax="false" DisableControlBeforePostBack="false" OnClick="btnExport_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="CPT_No" DataField="CPT_No" HeaderText="CPT No" Width="110px" />
                        <f:RenderField ColumnID="Contract_No" DataField="Contract_No" HeaderText="Contract No" Width="110px" />
                        <f:RenderField ColumnID="Contractor" DataField="Contractor" HeaderText="Contractor" Width="110px" />
                        <f:RenderField ColumnID="FC_Desctription" DataField="FC_Desctription" HeaderText="FC Desctription" Width="110px" />
                        <f:RenderField ColumnID="Report_Date" DataField="Report_Date" HeaderText="Report Date" Width="110px" Renderer="Date" FieldType="Date" />
                        <f:RenderField ColumnID="PriceScheme" DataField="PriceScheme" HeaderText="PriceScheme" Width="110px" />
                        <f:RenderField ColumnID="FC_Start_Date" DataField="FC_Start_Date" HeaderText="FC Start Date" Width="110px" Renderer="Date" FieldType="Date" />
                        <f:RenderField ColumnID="FC_End_Date" DataField="FC_End_Date" HeaderText="FC End Date" Width="110px" Renderer="Date" FieldType="Date" />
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
                <f:Grid ID="Grid2" runat="server" Title="SES" ShowHeader="true" ShowBorder="true" DataKeyNames="ID" DataIDField="ID"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="10">
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="SES_No" DataField="SES_No" HeaderText="SES No" Width="110px" />
                        <f:RenderField ColumnID="FO" DataField="FO" HeaderText="FO" Width="110px" />
                        <f:RenderField ColumnID="Short_Descrption" DataField="Short_Descrption" HeaderText="Short Descrption" Width="110px" />
                        <f:RenderField ColumnID="Requisitioner" DataField="Requisitioner" HeaderText="Requisitioner" Width="110px" />
                        <f:RenderField ColumnID="Start_Date" DataField="Start_Date" HeaderText="Start Date" Width="110px" Renderer="Date" FieldType="Date" />
                        <f:RenderField ColumnID="End_Date" DataField="End_Date" HeaderText="End Date" Width="110px" Renderer="Date" FieldType="Date" />
                        <f:RenderField ColumnID="SSR_budget" DataField="SSR_budget" HeaderText="SSR budget" Width="110px" />
                        <f:RenderField ColumnID="Contractor_quotation" DataField="Contractor_quotation" HeaderText="Contractor quotation" Width="110px" />
                        <f:RenderField ColumnID="SSR_Actual_cost" DataField="SSR_Actual_cost" HeaderText="SSR Actual cost" Width="110px" />
                        <f:RenderField ColumnID="Tax_rate" DataField="Tax_rate" HeaderText="Tax rate" Width="110px" />
                        <f:RenderField ColumnID="Currency" DataField="Currency" HeaderText="Currency" Width="110px" />
                        <f:RenderField ColumnID="Accepted" DataField="Accepted" HeaderText="Accepted" Width="110px" />
                    </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator2" runat="server" />
                        <f:ToolbarText ID="ToolbarText2" runat="server" Text="Records per page:" />
                        <f:DropDownList ID="DropDownList1" Width="80px" AutoPostBack="true" runat="server">
                            <f:ListItem Text="10" Value="10" />
                            <f:ListItem Text="15" Value="15" />
                            <f:ListItem Text="20" Value="20" />
                            <f:ListItem Text="50" Value="50" />
                        </f:DropDownList>
                    </PageItems>
                </f:Grid>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
        <f:HiddenField ID="hidFileName" runat="server" />
        <f:HiddenField ID="hidCTGM" runat="server" />
        <asp:Label ID="Label1" runat="server" Visible="false" />
        <asp:Label ID="Label2" runat="server" Visible="false" />
        <asp:Label ID="lblContract_Title" runat="server" Visible="false" />
        <f:Window ID="Window1" Title="CPT" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" IsModal="true" OnClose="Window1_Close" CloseAction="HidePostBack" Width="1000px" Height="600px">
        </f:Window>
    </form>
</body>
</html>
