<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldReportItemEdit.aspx.cs" Inherits="FineUIPro.Web.WeldingProcess.WeldingManage.WeldReportItemEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>WeldReportItemEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:TextBox ID="txtPipelineCode" runat="server" Label="PipelineCode" />
                <f:Button ID="btnQuery" runat="server" Text="Query" OnClick="btnQuery_Click" />
                <f:Tree ID="tvControlItem" runat="server" OnNodeCommand="tvControlItem_NodeCommand" />
                <f:Grid ID="Grid1" runat="server" ShowHeader="true" Title="WeldReportItemEdit" AllowPaging="true" PageSize="15" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" AllowCellEditing="true" ClicksToEdit="1" OnSort="Grid1_Sort">
                    <Columns>
                        <f:RowNumberField />
                    </Columns>
                </f:Grid>
                <f:DropDownList ID="drpWeldType" runat="server" Label="WeldType" />
                <f:DropDownList ID="drpCoverWelderId" runat="server" Label="CoverWelderId" />
                <f:DropDownList ID="drpBackingWelderId" runat="server" Label="BackingWelderId" />
                <f:Button ID="btnAccept" runat="server" Text="Accept" OnClick="btnAccept_Click" />
            </Items>
        </f:Panel>
    </form>
</body>
</html>
