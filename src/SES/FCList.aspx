<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FCList.aspx.cs" Inherits="FineUIPro.Web.SES.FCList" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>FC List</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="FC List" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="ID" DataIDField="ID" EnableCheckBoxSelect="true" EnableMultiSelect="false"
                    AllowSorting="true" SortField="FO_NO" SortDirection="ASC" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                    EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtFoNo" runat="server" Label="FO No." LabelWidth="60px" Width="200px" AutoPostBack="true" OnTextChanged="Text_TextChanged" />
                                <f:TextBox ID="txtContractTitle" runat="server" Label="Contract Title" LabelWidth="100px" Width="260px" AutoPostBack="true" OnTextChanged="Text_TextChanged" />
                                <f:TextBox ID="txtContractor" runat="server" Label="Contractor" LabelWidth="80px" Width="240px" AutoPostBack="true" OnTextChanged="Text_TextChanged" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnEdit" Text="Modify" Icon="Pencil" Hidden="true" OnClick="btnEdit_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="FO_NO" DataField="FO_NO" SortField="FO_NO" HeaderText="FO No." Width="110px" />
                        <f:RenderField ColumnID="Contract_Title" DataField="Contract_Title" SortField="Contract_Title" HeaderText="Contract Title" Width="200px" />
                        <f:RenderField ColumnID="Contractor" DataField="Contractor" SortField="Contractor" HeaderText="Contractor" Width="160px" />
                        <f:RenderField ColumnID="Contract_Admin" DataField="Contract_Admin" HeaderText="Contract Admin" Width="120px" />
                        <f:RenderField ColumnID="Buyer" DataField="Buyer" HeaderText="Buyer" Width="100px" />
                        <f:RenderField ColumnID="Main_Coordinator" DataField="Main_Coordinator" HeaderText="Main Coordinator" Width="120px" />
                        <f:RenderField ColumnID="Pricing_Scheme" DataField="Pricing_Scheme" HeaderText="Pricing Scheme" Width="110px" />
                        <f:RenderField ColumnID="Item" DataField="Item" HeaderText="Item" Width="80px" />
                        <f:RenderField ColumnID="Material_Group" DataField="Material_Group" HeaderText="Material Group" Width="110px" />
                        <f:RenderField ColumnID="Purchase_Group" DataField="Purchase_Group" HeaderText="Purchase Group" Width="110px" />
                        <f:RenderField ColumnID="Cost_Element" DataField="Cost_Element" HeaderText="Cost Element" Width="100px" />
                        <f:RenderField ColumnID="Vendor_NO" DataField="Vendor_NO" HeaderText="Vendor No." Width="100px" />
                        <f:RenderField ColumnID="Currency" DataField="Currency" HeaderText="Currency" Width="80px" />
                        <f:RenderField ColumnID="Original_WC" DataField="Original_WC" HeaderText="Original WC" Width="100px" />
                        <f:RenderField ColumnID="Type" DataField="Type" HeaderText="Type" Width="100px" />
                        <f:RenderField ColumnID="User_Representative" DataField="User_Representative" HeaderText="User Representative" Width="130px" />
                        <f:RenderField ColumnID="Applicant" DataField="Applicant" HeaderText="Applicant" Width="100px" />
                        <f:RenderField ColumnID="Validate_Date" DataField="Validate_Date" HeaderText="Validate Date" Width="100px" Renderer="Date" FieldType="Date" />
                        <f:RenderField ColumnID="Expire_Date" DataField="Expire_Date" HeaderText="Expire Date" Width="100px" Renderer="Date" FieldType="Date" />
                        <f:RenderField ColumnID="FC_Status" DataField="FC_Status" HeaderText="FC Status" Width="90px" />
                        <f:RenderField ColumnID="Contract_Person" DataField="Contract_Person" HeaderText="Contact Person" Width="110px" />
                        <f:RenderField ColumnID="Contract_Tel" DataField="Contract_Tel" HeaderText="Tel" Width="100px" />
                        <f:RenderField ColumnID="Total_Budget" DataField="Total_Budget" HeaderText="Total Budget" Width="100px" />
                        <f:RenderField ColumnID="Proportion_of_FC_Definition" DataField="Proportion_of_FC_Definition" HeaderText="FC Definition" Width="100px" />
                        <f:RenderField ColumnID="Actual_Budget" DataField="Actual_Budget" HeaderText="Actual Budget" Width="100px" />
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
        <f:Window ID="Window1" Title="FC List" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" IsModal="true"
            CloseAction="HidePostBack" Width="1000px" Height="600px">
        </f:Window>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="Modify" Icon="Pencil" Hidden="true" EnablePostBack="true" OnClick="btnMenuEdit_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
