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
                        <f:CheckBox ID="cbkTypeNum_Error" runat="server" Text="编号错误" />
                        <f:CheckBox ID="cbkTypeNum_Defect" runat="server" Text="编号缺损" />
                        <f:CheckBox ID="cbkTypeNum_Position" runat="server" Text="编号位置" />
                        <f:CheckBox ID="cbkTypeNum_Displacement" runat="server" Text="编号移位" />
                        <f:CheckBox ID="cbkImageQualityMeter_Error" runat="server" Text="像质计错误" />
                        <f:CheckBox ID="cbkImageQualityMeter_Defect" runat="server" Text="像质计缺陷" />
                        <f:CheckBox ID="cbkRayField_Tilt" runat="server" Text="射线倾斜" />
                        <f:CheckBox ID="cbkRayField_Whitehead" runat="server" Text="白头" />
                        <f:CheckBox ID="cbkRayField_FocalLengthSmall" runat="server" Text="焦距过小" />
                        <f:Label ID="Label3" runat="server" />
                        <f:CheckBox ID="cbkBlackness_TooHigh" runat="server" Text="黑度过高" />
                        <f:CheckBox ID="cbkBlackness_TooLow" runat="server" Text="黑度过低" />
                        <f:CheckBox ID="cbkEllipticalOpening_TooMuch" runat="server" Text="椭圆开口过大" />
                        <f:CheckBox ID="cbkEllipticalOpening_TooSmall" runat="server" Text="椭圆开口过小" />
                        <f:Label ID="Label6" runat="server" />
                        <f:Label ID="Label7" runat="server" />
                        <f:CheckBox ID="cbkPseudoDefects_Obstacles" runat="server" Text="伪缺陷(障碍)" />
                        <f:CheckBox ID="cbkPseudoDefects_Mark" runat="server" Text="伪缺陷(标记)" />
                        <f:CheckBox ID="cbkNegativeOffset" runat="server" Text="底片偏移" />
                        <f:CheckBox ID="cbkGhosting" runat="server" Text="重影" />
                        <f:CheckBox ID="cbkLocationIsNot" runat="server" Text="位置不对" />
                        <f:CheckBox ID="cbkBackScattering" runat="server" Text="背散射" />
                        <f:CheckBox ID="cbkFilmSensitizingScreen" runat="server" Text="胶片增感屏" />
                        <f:CheckBox ID="cbkWashPiece" runat="server" Text="冲洗问题" />
                    </Items>
                </f:SimpleForm>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
