<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="JointInfoBatchEdit.aspx.cs" Inherits="FineUIPro.Web.WeldingProcess.WeldingManage.JointInfoBatchEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>JointInfoBatchEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                <f:TextBox ID="txtWeldJointCode" runat="server" Label="WeldJointCode" />
                <f:NumberBox ID="txtWeldJointCode1" runat="server" Label="WeldJointCode1" />
                <f:NumberBox ID="txtWeldJointCode2" runat="server" Label="WeldJointCode2" />
                <f:DropDownList ID="drpJointAttribute" runat="server" Label="JointAttribute" />
                <f:DropDownList ID="drpMaterial1" runat="server" Label="Material1" />
                <f:DropDownList ID="drpMaterial2" runat="server" Label="Material2" />
                <f:DropDownList ID="drpWeldType" runat="server" Label="WeldType" />
                <f:NumberBox ID="txtSize" runat="server" Label="Size" />
                <f:NumberBox ID="txtDia" runat="server" Label="Dia" OnTextChanged="txtText_TextChanged" AutoPostBack="true" />
                <f:NumberBox ID="txtThickness" runat="server" Label="Thickness" OnTextChanged="txtText_TextChanged" AutoPostBack="true" />
                <f:TextBox ID="txtSpecification" runat="server" Label="Specification" />
                <f:DropDownList ID="drpWeldingMethod" runat="server" Label="WeldingMethod" />
                <f:DropDownList ID="drpGrooveType" runat="server" Label="GrooveType" />
                <f:DropDownList ID="drpWeldingLocation" runat="server" Label="WeldingLocation" />
                <f:DropDownList ID="drpWeldSilk" runat="server" Label="WeldSilk" />
                <f:DropDownList ID="drpWeldMat" runat="server" Label="WeldMat" />
                <f:DropDownList ID="drpIsHotProess" runat="server" Label="IsHotProess" />
                <f:Label ID="lbUnitName" runat="server" Label="UnitName" />
                <f:Label ID="lbInstallationName" runat="server" Label="InstallationName" />
                <f:Label ID="txtWorkAreaId" runat="server" Label="WorkAreaId" />
                <f:Label ID="txtPipelineCode" runat="server" Label="PipelineCode" />
            </Items>
        </f:Panel>
    </form>
</body>
</html>
