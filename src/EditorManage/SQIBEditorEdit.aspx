<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SQIBEditorEdit.aspx.cs" Inherits="FineUIPro.Web.EditorManage.SQIBEditorEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>SQIB Editor</title>
</head>
<body>
<form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" AutoSizePanelID="SimpleForm1" />
        <f:Form ID="SimpleForm1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true">
            <Items>
                <f:DatePicker ID="txtSQIB_PressureVessel" runat="server" Label="SQIB Pressure Vessel" DateFormatString="yyyy-MM-dd" />
                <f:DatePicker ID="txtSQIB_PressurePiping" runat="server" Label="SQIB Pressure Piping" DateFormatString="yyyy-MM-dd" />
                <f:DatePicker ID="txtSQIB_SQIB" runat="server" Label="SQIB SQIB" DateFormatString="yyyy-MM-dd" />
            </Items>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                    <Items>
                        <f:Button ID="btnSave" runat="server" Text="Save" Hidden="true" OnClick="btnSave_Click" />
                        <f:Button ID="btnClose" runat="server" Text="Close" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
</form>
</body>
</html>
