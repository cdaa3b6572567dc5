<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RemakeReasonEdit.aspx.cs" Inherits="FineUIPro.Web.YLRQ.TestDataManagement.RemakeReasonEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>重拍记录</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Toolbars>
                <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                    <Items>
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnSave" Text="保存" Icon="SystemSave" runat="server" ValidateForms="SimpleForm1" OnClick="btnSave_Click" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Items>
                <f:SimpleForm ID="SimpleForm1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="130px" LabelAlign="Right">
                    <Items>
                        <f:CheckBox ID="cbkTypeNum_Error" runat="server" Text="kTypeNum_Error" />
                        <f:CheckBox ID="cbkTypeNum_Defect" runat="server" Text="kTypeNum_Defect" />
                        <f:CheckBox ID="cbkTypeNum_Position" runat="server" Text="kTypeNum_Position" />
                        <f:CheckBox ID="cbkTypeNum_Displacement" runat="server" Text="kTypeNum_Displacement" />
                        <f:CheckBox ID="cbkImageQualityMeter_Error" runat="server" Text="kImageQualityMeter_Error" />
                        <f:CheckBox ID="cbkImageQualityMeter_Defect" runat="server" Text="kImageQualityMeter_Defect" />
                        <f:CheckBox ID="cbkRayField_Tilt" runat="server" Text="kRayField_Tilt" />
                        <f:CheckBox ID="cbkRayField_Whitehead" runat="server" Text="kRayField_Whitehead" />
                        <f:CheckBox ID="cbkRayField_FocalLengthSmall" runat="server" Text="kRayField_FocalLengthSmall" />
                        <f:Label ID="Label3" runat="server" />
                        <f:CheckBox ID="cbkBlackness_TooHigh" runat="server" Text="kBlackness_TooHigh" />
                        <f:CheckBox ID="cbkBlackness_TooLow" runat="server" Text="kBlackness_TooLow" />
                        <f:CheckBox ID="cbkEllipticalOpening_TooMuch" runat="server" Text="kEllipticalOpening_TooMuch" />
                        <f:CheckBox ID="cbkEllipticalOpening_TooSmall" runat="server" Text="kEllipticalOpening_TooSmall" />
                        <f:Label ID="Label6" runat="server" />
                        <f:Label ID="Label7" runat="server" />
                        <f:CheckBox ID="cbkPseudoDefects_Obstacles" runat="server" Text="kPseudoDefects_Obstacles" />
                        <f:CheckBox ID="cbkPseudoDefects_Mark" runat="server" Text="kPseudoDefects_Mark" />
                        <f:CheckBox ID="cbkNegativeOffset" runat="server" Text="kNegativeOffset" />
                        <f:CheckBox ID="cbkGhosting" runat="server" Text="kGhosting" />
                        <f:CheckBox ID="cbkLocationIsNot" runat="server" Text="kLocationIsNot" />
                        <f:CheckBox ID="cbkBackScattering" runat="server" Text="kBackScattering" />
                        <f:CheckBox ID="cbkFilmSensitizingScreen" runat="server" Text="kFilmSensitizingScreen" />
                        <f:CheckBox ID="cbkWashPiece" runat="server" Text="kWashPiece" />
                    </Items>
                </f:SimpleForm>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
