<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldingManagementBatchEdit.aspx.cs" Inherits="FineUIPro.Web.YLRQ.ConstructionManagement.WeldingManagementBatchEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>WeldingManagementBatchEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:TextBox ID="txtWeldingCodeS" runat="server" Label="txtWeldingCodeS" />
                <f:Button ID="btnCopy" runat="server" Text="btnCopy" OnClick="btnCopy_Click" />
                <f:Button ID="btnSave" runat="server" Text="btnSave" OnClick="btnSave_Click" />
                <f:TextBox ID="txtWeldingCode" runat="server" Label="txtWeldingCode" />
                <f:TextBox ID="txtStart" runat="server" Label="txtStart" />
                <f:TextBox ID="txtEnd" runat="server" Label="txtEnd" />
                <f:TextBox ID="txtWeldLength" runat="server" Label="txtWeldLength" />
                <f:DropDownList ID="ddlWeldUnit" runat="server" Label="ddlWeldUnit"></f:DropDownList>
                <f:DropDownList ID="ddlTextureMaterial1" runat="server" Label="ddlTextureMaterial1" OnSelectedIndexChanged="ddlTextureMaterial1_SelectedIndexChanged" AutoPostBack="true"></f:DropDownList>
                <f:DropDownList ID="ddlTextureMaterial2" runat="server" Label="ddlTextureMaterial2"></f:DropDownList>
                <f:DropDownList ID="ddlGrooveType" runat="server" Label="ddlGrooveType"></f:DropDownList>
                <f:DropDownBox ID="ddlHeatTreatmentType" runat="server" Label="ddlHeatTreatmentType" />
                <f:Label ID="Label10" runat="server" Label="Label10" />
                <f:CheckBoxList ID="RadioButtonList1" runat="server" Label="RadioButtonList1"></f:CheckBoxList>
                <f:NumberBox ID="txtThickness" runat="server" Label="txtThickness" />
                <f:DropDownList ID="drpCreate" runat="server" Label="drpCreate"></f:DropDownList>
                <f:DropDownList ID="ddlUnit" runat="server" Label="ddlUnit"></f:DropDownList>
                <f:Label ID="lbDef" runat="server" Label="lbDef" />
            </Items>
        </f:Panel>
        
    </form>
</body>
</html>
