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
                <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                <f:CheckBox ID="cbkTypeNum_Error" Text="编号错误" runat="server" />
                <f:CheckBox ID="cbkTypeNum_Defect" Text="编号缺损" runat="server" />
                <f:CheckBox ID="cbkTypeNum_Position" Text="编号位置" runat="server" />
                <f:CheckBox ID="cbkTypeNum_Displacement" Text="编号移位" runat="server" />
                <f:CheckBox ID="cbkImageQualityMeter_Error" Text="像质计错误" runat="server" />
                <f:CheckBox ID="cbkImageQualityMeter_Defect" Text="像质计缺陷" runat="server" />
                <f:CheckBox ID="cbkRayField_Tilt" Text="射线倾斜" runat="server" />
                <f:CheckBox ID="cbkRayField_Whitehead" Text="白头" runat="server" />
                <f:CheckBox ID="cbkRayField_FocalLengthSmall" Text="焦距过小" runat="server" />
                <f:Label ID="Label3" runat="server" />
                <f:CheckBox ID="cbkBlackness_TooHigh" Text="黑度过高" runat="server" />
                <f:CheckBox ID="cbkBlackness_TooLow" Text="黑度过低" runat="server" />
                <f:CheckBox ID="cbkEllipticalOpening_TooMuch" Text="椭圆开口过大" runat="server" />
                <f:CheckBox ID="cbkEllipticalOpening_TooSmall" Text="椭圆开口过小" runat="server" />
                <f:Label ID="Label6" runat="server" />
                <f:Label ID="Label7" runat="server" />
                <f:CheckBox ID="cbkPseudoDefects_Obstacles" Text="伪缺陷(障碍)" runat="server" />
                <f:CheckBox ID="cbkPseudoDefects_Mark" Text="伪缺陷(标记)" runat="server" />
                <f:CheckBox ID="cbkNegativeOffset" Text="底片偏移" runat="server" />
                <f:CheckBox ID="cbkGhosting" Text="重影" runat="server" />
                <f:CheckBox ID="cbkLocationIsNot" Text="位置不对" runat="server" />
                <f:CheckBox ID="cbkBackScattering" Text="背散射" runat="server" />
                <f:CheckBox ID="cbkFilmSensitizingScreen" Text="胶片增感屏" runat="server" />
                <f:CheckBox ID="cbkWashPiece" Text="冲洗问题" runat="server" />
            </Items>
        </f:Panel>

    </form>
</body>
</html>
