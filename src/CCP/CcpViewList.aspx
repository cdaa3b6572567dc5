<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CcpViewList.aspx.cs" Inherits="FineUIPro.Web.CCP.CcpViewList" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>CCP View List</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel2" runat="server" />
        <f:Panel ID="Panel2" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px">
            <Items>
                <f:Panel ID="panelTopRegion" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BoxFlex="3">
                    <Items>
                <f:Grid ID="Grid1" runat="server" Title="CCP" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="ID,Contract_No,CCP_No" DataIDField="ID" EnableCheckBoxSelect="true" EnableMultiSelect="false"
                    AllowSorting="true" SortField="CCP_No" SortDirection="ASC" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                    EnableRowClickEvent="true" OnRowClick="Grid1_RowClick">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtCCP_No" runat="server" Label="CCP No." LabelWidth="70px" Width="200px" />
                                <f:TextBox ID="txtContract_No" runat="server" Label="Contract No." LabelWidth="90px" Width="240px" />
                                <f:TextBox ID="txtSES_No" runat="server" Label="SES No." LabelWidth="70px" Width="220px" />
                                <f:Button ID="btnSearch" Text="Search" Icon="SystemSearch" OnClick="btnSearch_Click" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnDelete" Text="Delete" Icon="Delete" Hidden="true" ConfirmText="Are you sure you want to delete the selected CCP?" OnClick="btnDelete_Click" runat="server" />
                                <f:Button ID="btnExportCcp" Text="Export CCP" Icon="FolderUp" EnableAjax="false" DisableControlBeforePostBack="false" OnClick="btnExportCcp_Click" runat="server" />
                                <f:Button ID="btnExport" Text="Export" Icon="FolderUp" EnableAjax="false" DisableControlBeforePostBack="false" OnClick="btnExport_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="CCP_No" DataField="CCP_No" HeaderText="CCP No" Width="110px" />
                        <f:RenderField ColumnID="CPT_No" DataField="CPT_No" HeaderText="CPT No" Width="110px" />
                        <f:RenderField ColumnID="Contract_No" DataField="Contract_No" HeaderText="Contract No" Width="110px" />
                        <f:RenderField ColumnID="Contractor_Name" DataField="Contractor_Name" HeaderText="Contractor Name" Width="110px" />
                        <f:RenderField ColumnID="Contract_Title" DataField="Contract_Title" HeaderText="Contract Title" Width="110px" />
                        <f:RenderField ColumnID="Created_Time" DataField="Created_Time" HeaderText="Created Time" Width="110px" Renderer="Date" FieldType="Date" />
                        <f:RenderField ColumnID="Pricing_Method" DataField="Pricing_Method" HeaderText="Pricing Method" Width="110px" />
                        <f:RenderField ColumnID="Created_UserName" DataField="Created_UserName" HeaderText="Created UserName" Width="110px" />
                        <f:RenderField ColumnID="PaymentAmount" DataField="PaymentAmount" HeaderText="PaymentAmount" Width="110px" />
                        <f:WindowField ColumnID="Files" HeaderText="Files" Text="Files" WindowID="Window2" Width="80px"
                            DataIFrameUrlFields="ID,Contract_No,CCP_No" DataIFrameUrlFormatString="CCPUpload.aspx?id={0}&amp;contractNo={1}&amp;ccpno={2}&amp;type=view" />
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
                <f:Grid ID="Grid2" runat="server" Title="SES of the CCP" ShowHeader="true" ShowBorder="true" DataKeyNames="ID" DataIDField="ID" EnableSummary="true">
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="Ses_No" DataField="Ses_No" HeaderText="Ses No" Width="110px" />
                        <f:RenderField ColumnID="CPT_No" DataField="CPT_No" HeaderText="CPT No" Width="110px" />
                        <f:RenderField ColumnID="Project_Name" DataField="Project_Name" HeaderText="Project Name" Width="110px" />
                        <f:RenderField ColumnID="Contractor_Quotation" DataField="Contractor_Quotation" HeaderText="Contractor Quotation" Width="110px" />
                        <f:RenderField ColumnID="Incl_Tax" DataField="Incl_Tax" HeaderText="Incl Tax" Width="110px" />
                        <f:RenderField ColumnID="ThirdParty_PriceReview" DataField="ThirdParty_PriceReview" HeaderText="ThirdParty PriceReview" Width="110px" />
                        <f:RenderField ColumnID="Con_Days" DataField="Con_Days" HeaderText="Con Days" Width="110px" />
                        <f:RenderField ColumnID="Reduction" DataField="Reduction" HeaderText="Reduction" Width="110px" />
                        <f:RenderField ColumnID="Reduction_Rate" DataField="Reduction_Rate" HeaderText="Reduction Rate" Width="110px" />
                        <f:RenderField ColumnID="Deduction_DeductionRate" DataField="Deduction_DeductionRate" HeaderText="Deduction DeductionRate" Width="110px" />
                        <f:RenderField ColumnID="DelayedDeduction" DataField="DelayedDeduction" HeaderText="DelayedDeduction" Width="110px" />
                        <f:RenderField ColumnID="Final_SettlementAmount" DataField="Final_SettlementAmount" HeaderText="Final SettlementAmount" Width="110px" />
                        <f:RenderField ColumnID="Created_Time" DataField="Created_Time" HeaderText="Created Time" Width="110px" Renderer="Date" FieldType="Date" />
                        <f:RenderField ColumnID="Created_UserName" DataField="Created_UserName" HeaderText="Created UserName" Width="110px" />
                    </Columns>
                </f:Grid>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="CCP" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" IsModal="true" OnClose="Window1_Close" CloseAction="HidePostBack" Width="1000px" Height="600px">
        </f:Window>
        <f:Window ID="Window2" Title="File Management" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" IsModal="true" OnClose="Window2_Close" CloseAction="HidePostBack" Width="900px" Height="520px">
        </f:Window>
    </form>
</body>
</html>
