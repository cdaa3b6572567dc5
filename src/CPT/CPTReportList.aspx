<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CPTReportList.aspx.cs" Inherits="FineUIPro.Web.CPT.CPTReportList" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>CPT Report List</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel2" runat="server" />
        <f:Panel ID="Panel2" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px">
            <Items>
                <f:Panel ID="panelTopRegion" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BoxFlex="3">
                    <Items>
                <f:Grid ID="Grid1" runat="server" Title="CPT Report List" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="CPT_No" DataIDField="CPT_No" EnableCheckBoxSelect="true" EnableMultiSelect="false"
                    AllowSorting="true" SortField="Report_Date" SortDirection="DESC" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                    EnableRowClickEvent="true" OnRowClick="Grid1_RowClick">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtSES_No" runat="server" Label="SES No." LabelWidth="70px" Width="240px" />
                                <f:TextBox ID="txtContract_No" runat="server" Label="Contract No." LabelWidth="90px" Width="240px" />
                                <f:Button ID="btnSearch" Text="Search" Icon="SystemSearch" OnClick="btnSearch_Click" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnExport" Text="Export" Icon="FolderUp" EnablePostBack="false" runat="server" />
                                <f:Button ID="btnNoCpt" Text="SES not in CPT" Icon="Find" OnClick="btnNoCpt_Click" runat="server" />
                                <f:Button ID="btnDelete" Text="Delete" Icon="Delete" Hidden="true" ConfirmText="Are you sure you want to delete the selected CPT?" OnClick="btnDelete_Click" runat="server" />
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
                        <f:RenderField ColumnID="UserName" DataField="UserName" HeaderText="UserName" Width="110px" />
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
                <f:Grid ID="Grid2" runat="server" Title="SES of the CPT" ShowHeader="true" ShowBorder="true" DataKeyNames="SES" DataIDField="SES">
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="SES" DataField="SES" HeaderText="SES" Width="110px" />
                        <f:RenderField ColumnID="CPT_No" DataField="CPT_No" HeaderText="CPT No" Width="110px" />
                        <f:RenderField ColumnID="Requistioner" DataField="Requistioner" HeaderText="Requistioner" Width="110px" />
                        <f:RenderField ColumnID="Short_Description" DataField="Short_Description" HeaderText="Short Description" Width="110px" />
                        <f:RenderField ColumnID="Start_Date" DataField="Start_Date" HeaderText="Start Date" Width="110px" Renderer="Date" FieldType="Date" />
                        <f:RenderField ColumnID="End_Date" DataField="End_Date" HeaderText="End Date" Width="110px" Renderer="Date" FieldType="Date" />
                        <f:RenderField ColumnID="Budget" DataField="Budget" HeaderText="Budget" Width="110px" />
                        <f:RenderField ColumnID="Quotation" DataField="Quotation" HeaderText="Quotation" Width="110px" />
                        <f:RenderField ColumnID="Net_Value" DataField="Net_Value" HeaderText="Net Value" Width="110px" />
                        <f:RenderField ColumnID="Punishment" DataField="Punishment" HeaderText="Punishment" Width="110px" />
                        <f:RenderField ColumnID="Tax_Value" DataField="Tax_Value" HeaderText="Tax Value" Width="110px" />
                        <f:RenderField ColumnID="Deviation" DataField="Deviation" HeaderText="Deviation" Width="110px" />
                        <f:RenderField ColumnID="By_Perc" DataField="By_Perc" HeaderText="By Perc" Width="110px" />
                        <f:RenderField ColumnID="Deduction" DataField="Deduction" HeaderText="Deduction" Width="110px" />
                        <f:RenderField ColumnID="Con_Days" DataField="Con_Days" HeaderText="Con Days" Width="110px" />
                        <f:RenderField ColumnID="BoQ_Days" DataField="BoQ_Days" HeaderText="BoQ Days" Width="110px" />
                        <f:RenderField ColumnID="SES_Days" DataField="SES_Days" HeaderText="SES Days" Width="110px" />
                        <f:RenderField ColumnID="Submit_Date" DataField="Submit_Date" HeaderText="Submit Date" Width="110px" Renderer="Date" FieldType="Date" />
                    </Columns>
                </f:Grid>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
        <asp:Label ID="Label1" runat="server" Visible="false" />
        <f:Window ID="Window1" Title="CPT" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" IsModal="true" OnClose="Window1_Close" CloseAction="HidePostBack" Width="1000px" Height="600px">
        </f:Window>
    </form>
</body>
</html>
