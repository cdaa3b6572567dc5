<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RemakeReasonEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.CheckManage.RemakeReasonEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>RemakeReasonEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:Button ID="btnSave" Text="btnSave" OnClick="btnSave_Click" runat="server" />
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

    </form>
</body>
</html>
