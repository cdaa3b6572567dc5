<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ExportDetails.aspx.cs" Inherits="FineUIPro.Web.Evaluation.ExportDetails" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>ExportDetails</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" AutoSizePanelID="Panel1" />
<f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox">
<Items>
<f:Grid ID="Grid1" runat="server" DataKeyNames="ID" OnPageIndexChange="Grid1_PageIndexChange" AllowPaging="true" PageSize="15" OnSort="Grid1_Sort" AllowSorting="true" OnRowDataBound="Grid1_RowDataBound" ShowHeader="false" EnableColumnLines="true">
<Toolbars>
<f:Toolbar ID="Toolbar2" runat="server"><Items>
<f:TextBox ID="txtFo" runat="server" />
<f:Button ID="btnSearch" Text="Search" runat="server" OnClick="btnSearch_Click" />
<f:ToolbarFill ID="ToolbarFill1" runat="server" />
<f:DatePicker ID="StartTime" runat="server" DateFormatString="yyyy-MM" />
<f:Label ID="lblto" runat="server" />
<f:DatePicker ID="EndTime" runat="server" DateFormatString="yyyy-MM" />
<f:Button ID="btnExport" Text="Export" runat="server" OnClick="btnExport_Click" />
<f:Button ID="btnPrint" Text="Print" runat="server" OnClick="btnPrint_Click" />
</Items></f:Toolbar>
</Toolbars>
<Columns>
<f:RowNumberField />
<f:RenderField ColumnID="FO_NO" DataField="FO_NO" HeaderText="FO No." Width="110px" />
<f:RenderField ColumnID="Contractor" DataField="Contractor" HeaderText="Contractor" Width="110px" />
<f:RenderField ColumnID="Discipline" DataField="Discipline" HeaderText="Discipline" Width="110px" />
<f:RenderField ColumnID="Contract_Admin" DataField="Contract_Admin" HeaderText="Contract Admin" Width="110px" />
<f:RenderField ColumnID="Main_Coordinator" DataField="Main_Coordinator" HeaderText="Main Coordinator" Width="110px" />
<f:RenderField ColumnID="User_Representative" DataField="User_Representative" HeaderText="User Representative" Width="110px" />
<f:RenderField ColumnID="MCDept" DataField="MCDept" HeaderText="MCDept" Width="110px" />
<f:RenderField ColumnID="FC_Status" DataField="FC_Status" HeaderText="FC Status" Width="110px" />
<f:RenderField ColumnID="Type" DataField="Type" HeaderText="Type" Width="110px" />
<f:RenderField ColumnID="Actual_Budget" DataField="Actual_Budget" HeaderText="Actual Budget" Width="110px" />
<f:RenderField ColumnID="Allocation" DataField="Allocation" HeaderText="Allocation" Width="110px" />
<f:RenderField ColumnID="Buyer" DataField="Buyer" HeaderText="Buyer" Width="110px" />
<f:RenderField ColumnID="ConstRecords" DataField="ConstRecords" HeaderText="ConstRecords" Width="110px" />
<f:RenderField ColumnID="Contract_Person" DataField="Contract_Person" HeaderText="Contact Person" Width="110px" />
<f:RenderField ColumnID="Contract_Tel" DataField="Contract_Tel" HeaderText="Tel" Width="110px" />
<f:RenderField ColumnID="Contractor_Eng" DataField="Contractor_Eng" HeaderText="Contractor (Eng)" Width="110px" />
<f:RenderField ColumnID="Cost_Checker" DataField="Cost_Checker" HeaderText="Cost Checker" Width="110px" />
<f:RenderField ColumnID="Cost_Element" DataField="Cost_Element" HeaderText="Cost Element" Width="110px" />
<f:RenderField ColumnID="Currency" DataField="Currency" HeaderText="Currency" Width="110px" />
<f:RenderField ColumnID="Email" DataField="Email" HeaderText="Email" Width="110px" />
<f:RenderField ColumnID="ExceedLimit" DataField="ExceedLimit" HeaderText="ExceedLimit" Width="110px" />
<f:RenderField ColumnID="FOType" DataField="FOType" HeaderText="FOType" Width="110px" />
<f:RenderField ColumnID="Item" DataField="Item" HeaderText="Item" Width="110px" />
<f:RenderField ColumnID="MainHead" DataField="MainHead" HeaderText="MainHead" Width="110px" />
<f:RenderField ColumnID="Material_Group" DataField="Material_Group" HeaderText="Material Group" Width="110px" />
<f:RenderField ColumnID="Pricing_Scheme" DataField="Pricing_Scheme" HeaderText="Pricing Scheme" Width="110px" />
<f:RenderField ColumnID="ProjectManager" DataField="ProjectManager" HeaderText="ProjectManager" Width="110px" />
<f:RenderField ColumnID="Purchase_Group" DataField="Purchase_Group" HeaderText="Purchase Group" Width="110px" />
<f:RenderField ColumnID="VolumeAllocation" DataField="VolumeAllocation" HeaderText="VolumeAllocation" Width="110px" />
<f:RenderField ColumnID="RemainingDuration" DataField="RemainingDuration" HeaderText="RemainingDuration" Width="110px" />
<f:RenderField ColumnID="Validate_Date" DataField="Validate_Date" HeaderText="Validate Date" Width="110px" />
<f:RenderField ColumnID="Expire_Date" DataField="Expire_Date" HeaderText="Expire Date" Width="110px" />
<f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="110px" />
</Columns>
<PageItems>
<f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
<f:ToolbarText ID="ToolbarText1" runat="server" />
<f:DropDownList ID="ddlPageSize" runat="server" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true">
<f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" />
</f:DropDownList>
</PageItems>
</f:Grid>
</Items>
</f:Panel>
<f:Window ID="Window2" runat="server" Hidden="true" IsModal="true" EnableIFrame="true" Width="900px" Height="600px" Target="Top" />
    </form>
</body>
</html>
