<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RemakeReasonEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.RepairManage.RemakeReasonEdit" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>重拍原因</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true" runat="server">
            <Items>
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:Button ID="btnSave" Text="btnSave" runat="server" OnClick="btnSave_Click" />
                <f:CheckBox ID="cbkTypeNum_Error" Text="cbkTypeNum_Error" runat="server" />
                <f:CheckBox ID="cbkTypeNum_Defect" Text="cbkTypeNum_Defect" runat="server" />
                <f:CheckBox ID="cbkTypeNum_Position" Text="cbkTypeNum_Position" runat="server" />
                <f:CheckBox ID="cbkTypeNum_Displacement" Text="cbkTypeNum_Displacement" runat="server" />
                <f:CheckBox ID="cbkImageQualityMeter_Error" Text="cbkImageQualityMeter_Error" runat="server" />
                <f:CheckBox ID="cbkImageQualityMeter_Defect" Text="cbkImageQualityMeter_Defect" runat="server" />
                <f:CheckBox ID="cbkRayField_Tilt" Text="cbkRayField_Tilt" runat="server" />
                <f:CheckBox ID="cbkRayField_Whitehead" Text="cbkRayField_Whitehead" runat="server" />
                <f:CheckBox ID="cbkRayField_FocalLengthSmall" Text="cbkRayField_FocalLengthSmall" runat="server" />
                <f:Label ID="Label3" Label="Label3" runat="server" />
                <f:CheckBox ID="cbkBlackness_TooHigh" Text="cbkBlackness_TooHigh" runat="server" />
                <f:CheckBox ID="cbkBlackness_TooLow" Text="cbkBlackness_TooLow" runat="server" />
                <f:CheckBox ID="cbkEllipticalOpening_TooMuch" Text="cbkEllipticalOpening_TooMuch" runat="server" />
                <f:CheckBox ID="cbkEllipticalOpening_TooSmall" Text="cbkEllipticalOpening_TooSmall" runat="server" />
                <f:Label ID="Label6" Label="Label6" runat="server" />
                <f:Label ID="Label7" Label="Label7" runat="server" />
                <f:CheckBox ID="cbkPseudoDefects_Obstacles" Text="cbkPseudoDefects_Obstacles" runat="server" />
                <f:CheckBox ID="cbkPseudoDefects_Mark" Text="cbkPseudoDefects_Mark" runat="server" />
                <f:CheckBox ID="cbkNegativeOffset" Text="cbkNegativeOffset" runat="server" />
                <f:CheckBox ID="cbkGhosting" Text="cbkGhosting" runat="server" />
                <f:CheckBox ID="cbkLocationIsNot" Text="cbkLocationIsNot" runat="server" />
                <f:CheckBox ID="cbkBackScattering" Text="cbkBackScattering" runat="server" />
                <f:CheckBox ID="cbkFilmSensitizingScreen" Text="cbkFilmSensitizingScreen" runat="server" />
                <f:CheckBox ID="cbkWashPiece" Text="cbkWashPiece" runat="server" />
            </Items>
        </f:Panel>
        <f:Toolbar ID="Toolbar2" runat="server" />
        <f:Form ID="Form9" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:GroupPanel ID="GroupPanel1" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:ContentPanel ID="ContentPanel1" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Form ID="Form2" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:GroupPanel ID="GroupPanel2" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:ContentPanel ID="ContentPanel2" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Form ID="Form3" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:GroupPanel ID="GroupPanel3" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:ContentPanel ID="ContentPanel3" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Form ID="Form4" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:GroupPanel ID="GroupPanel4" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:ContentPanel ID="ContentPanel4" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Form ID="Form5" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:GroupPanel ID="GroupPanel5" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:ContentPanel ID="ContentPanel5" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Form ID="Form6" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:GroupPanel ID="GroupPanel6" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:ContentPanel ID="ContentPanel6" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Form ID="Form7" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:GroupPanel ID="GroupPanel7" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:ContentPanel ID="ContentPanel7" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Form ID="Form10" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:GroupPanel ID="GroupPanel8" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:ContentPanel ID="ContentPanel8" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Form ID="Form11" ShowBorder="false" ShowHeader="false" runat="server" />
    </form>
</body>
</html>
