<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="JointInfoEdit.aspx.cs" Inherits="FineUIPro.Web.WeldingProcess.WeldingManage.JointInfoEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>JointInfoEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                <f:TextBox ID="txtWeldJointCode" runat="server" Label="WeldJointCode" />
                <f:DropDownList ID="drpPipingClass" runat="server" Label="PipingClass" />
                <f:DropDownList ID="drpWeldType" runat="server" Label="WeldType" />
                <f:TextBox ID="txtPipeSegment" runat="server" Label="PipeSegment" />
                <f:DropDownList ID="drpMaterial1" runat="server" Label="Material1" />
                <f:DropDownList ID="drpMaterial2" runat="server" Label="Material2" />
                <f:DropDownList ID="drpWeldingMethod" runat="server" Label="WeldingMethod" />
                <f:NumberBox ID="txtSize" runat="server" Label="Size" />
                <f:NumberBox ID="txtDia" runat="server" Label="Dia" OnTextChanged="txtText_TextChanged" AutoPostBack="true" />
                <f:NumberBox ID="txtThickness" runat="server" Label="Thickness" OnTextChanged="txtText_TextChanged" AutoPostBack="true" />
                <f:TextBox ID="txtSpecification" runat="server" Label="Specification" />
                <f:DropDownList ID="drpJointAttribute" runat="server" Label="JointAttribute" />
                <f:DropDownList ID="drpGrooveType" runat="server" Label="GrooveType" />
                <f:TextBox ID="txtTestPackageNo" runat="server" Label="TestPackageNo" />
                <f:TextBox ID="txtHeartNo1" runat="server" Label="HeartNo1" />
                <f:TextBox ID="txtHeartNo2" runat="server" Label="HeartNo2" />
                <f:DropDownList ID="drpPipeAssembly1" runat="server" Label="PipeAssembly1" />
                <f:DropDownList ID="drpPipeAssembly2" runat="server" Label="PipeAssembly2" />
                <f:DropDownList ID="drpWeldSilk" runat="server" Label="WeldSilk" />
                <f:DropDownList ID="drpWeldMat" runat="server" Label="WeldMat" />
                <f:DropDownList ID="drpWeldingLocation" runat="server" Label="WeldingLocation" />
                <f:DropDownList ID="drpIsHotProess" runat="server" Label="IsHotProess" />
                <f:TextBox ID="txtSystemNumber" runat="server" Label="SystemNumber" />
                <f:TextBox ID="txtRemark" runat="server" Label="Remark" />
                <f:CheckBox ID="ckbIsCancel" runat="server" Label="IsCancel" OnCheckedChanged="ckbIsCancel_OnCheckedChanged" AutoPostBack="true" />
                <f:Label ID="txtReport" runat="server" Label="Report" />
                <f:Label ID="txtPoint" runat="server" Label="Point" />
                <f:Label ID="ddlTrustFlag" runat="server" Label="委托状态" />
                <f:Label ID="ddlCheckFlag" runat="server" Label="检测状态" />
                <f:Label ID="lbUnitName" runat="server" Label="UnitName" />
                <f:Label ID="lbInstallationName" runat="server" Label="InstallationName" />
                <f:Label ID="txtWorkAreaId" runat="server" Label="WorkAreaId" />
                <f:Label ID="txtPipelineCode" runat="server" Label="PipelineCode" />
                <f:Label ID="ddlReportCode" runat="server" Label="日报号" />
                <f:Label ID="txtReportDate" runat="server" Label="ReportDate" />
                <f:Label ID="txtBackingWelder" runat="server" Label="BackingWelder" />
                <f:Label ID="txtBackingWelderName" runat="server" Label="BackingWelderName" />
                <f:Label ID="txtDoneDia" runat="server" Label="DoneDia" />
                <f:Label ID="ddlJointStatus" runat="server" Label="焊口状态" />
                <f:Label ID="txtCoverWelder" runat="server" Label="CoverWelder" />
                <f:Label ID="txtCoverWelderName" runat="server" Label="CoverWelderName" />
            </Items>
        </f:Panel>
    </form>
</body>
</html>
