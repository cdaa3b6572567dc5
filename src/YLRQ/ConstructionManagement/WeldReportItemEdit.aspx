<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldReportItemEdit.aspx.cs" Inherits="FineUIPro.Web.YLRQ.ConstructionManagement.WeldReportItemEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>WeldReportItemEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="WeldReportItemEdit" DataKeyNames="ProjectWelderId" DataIDField="ProjectWelderId" EnableCheckBoxSelect="true" EnableMultiSelect="true" OnSort="Grid1_Sort" AllowSorting="true" >
                    <Columns>
                        <f:RenderField ColumnID="ProjectWelderId" DataField="ProjectWelderId" SortField="ProjectWelderId" HeaderText="ProjectWelderId" />
                        <f:RenderField ColumnID="WED_ID" DataField="WED_ID" SortField="WED_ID" HeaderText="WED_ID" />
                        <f:RenderField ColumnID="WED_Code" DataField="WED_Code" SortField="WED_Code" HeaderText="WED_Code" />
                        <f:RenderField ColumnID="WED_Name" DataField="WED_Name" SortField="WED_Name" HeaderText="WED_Name" />
                        <f:RenderField ColumnID="IsSelected" DataField="IsSelected" SortField="IsSelected" HeaderText="IsSelected" />
                        <f:RenderField ColumnID="SelectedMan" DataField="SelectedMan" SortField="SelectedMan" HeaderText="SelectedMan" />
                        <f:RenderField ColumnID="IsApprove" DataField="IsApprove" SortField="IsApprove" HeaderText="IsApprove" />
                        <f:RenderField ColumnID="ApproveMan" DataField="ApproveMan" SortField="ApproveMan" HeaderText="ApproveMan" />
                    </Columns>
                </f:Grid>
                <f:DropDownList ID="drpFloorWelder" runat="server" Label="drpFloorWelder"></f:DropDownList>
                <f:DropDownList ID="drpCellWelder" runat="server" Label="drpCellWelder" OnSelectedIndexChanged="drpCellWelder_OnSelectedIndexChanged" AutoPostBack="true"></f:DropDownList>
            </Items>
        </f:Panel>
        
    </form>
</body>
</html>
