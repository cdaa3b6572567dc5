<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PipelineDetectionTypeEdit.aspx.cs" Inherits="FineUIPro.Web.WeldingProcess.WeldingManage.PipelineDetectionTypeEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>PipelineDetectionTypeEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:DropDownList ID="drpWeldType" runat="server" Label="WeldType" />
                <f:DropDownList ID="drpDetectionType" runat="server" Label="DetectionType" />
                <f:DropDownList ID="drpDetectionRate" runat="server" Label="DetectionRate" />
                <f:NumberBox ID="txtMinDia" runat="server" Label="MinDia" />
                <f:NumberBox ID="txtMaxDia" runat="server" Label="MaxDia" />
                <f:NumberBox ID="txtMinThickness" runat="server" Label="MinThickness" />
                <f:NumberBox ID="txtMaxThickness" runat="server" Label="MaxThickness" />
                <f:DropDownList ID="drpAcceptLevel" runat="server" Label="AcceptLevel" />
                <f:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                <f:Button ID="btnClose" runat="server" Text="Close" />
            </Items>
        </f:Panel>
    </form>
</body>
</html>
