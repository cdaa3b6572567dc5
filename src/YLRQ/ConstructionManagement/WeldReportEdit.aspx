<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldReportEdit.aspx.cs" Inherits="FineUIPro.Web.YLRQ.ConstructionManagement.WeldReportEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>WeldReportEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:HiddenField ID="hdItemsString" runat="server" Label="hdItemsString" />
                <f:Button ID="btnSave" runat="server" Text="btnSave" OnClick="btnSave_Click" />
                <f:DropDownList ID="ddlProjectId" runat="server" Label="ddlProjectId"></f:DropDownList>
                <f:DropDownList ID="drpUnit" runat="server" Label="drpUnit"></f:DropDownList>
                <f:TextBox ID="txtWeldDailyReportNo" runat="server" Label="txtWeldDailyReportNo" />
                <f:DropDownList ID="ddlTabler" runat="server" Label="ddlTabler"></f:DropDownList>
                <f:DatePicker ID="txtTableDate" runat="server" Label="txtTableDate" DateFormatString="yyyy-MM-dd" />
                <f:DatePicker ID="txtReportDate" runat="server" Label="txtReportDate" DateFormatString="yyyy-MM-dd" />
                <f:TextBox ID="txtRemark" runat="server" Label="txtRemark" />
                <f:Grid ID="Grid1" runat="server" Title="WeldReportEdit" DataKeyNames="ProjectWelderId" DataIDField="ProjectWelderId" EnableCheckBoxSelect="true" EnableMultiSelect="true" OnSort="Grid1_Sort" AllowSorting="true" >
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
                <f:Button ID="btnDelete" runat="server" Text="btnDelete" />
                <f:Button ID="ckSelect" runat="server" Text="ckSelect" OnClick="ckSelect_Click" />
                <f:DropDownList ID="ddlBackingWelder" runat="server" Label="ddlBackingWelder"></f:DropDownList>
                <f:DropDownList ID="ddlCoverWelder" runat="server" Label="ddlCoverWelder"></f:DropDownList>
                <f:MenuButton ID="btnMenuDelete" runat="server" Text="btnMenuDelete" OnClick="btnMenuDelete_Click" />
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="WeldReportEdit" Hidden="true" EnableIFrame="true" Target="Parent" runat="server" IsModal="true" Width="1000px" Height="600px" CloseAction="HidePostBack" OnClose="Window1_Close"></f:Window>
    </form>
</body>
</html>
